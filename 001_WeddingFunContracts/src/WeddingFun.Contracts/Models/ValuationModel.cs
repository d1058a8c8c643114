/*
 * Serializable point value belonging to a round; it starts with Id at Constants.ID_DEFAULT and
 * Valuation at 0, and it orders by Valuation, so sorting an array of valuations puts the lowest
 * first.
 */
using System;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;

namespace WeddingFun.Contracts.Models
{
    [Serializable]
    public class ValuationModel : IIdentificable, IComparable
    {
        public int Id { get; set; }
        public int RoundId { get; set; }
        public int Valuation { get; set; }

        public ValuationModel()
        {
            Id = Constants.ID_DEFAULT;
            Valuation = 0;
        }

        public override string ToString()
        {
            return "(" + Id + ", " + Valuation + ")";
        }

        public int CompareTo(object obj)
        {
            // Comparing 10 with 20 gives a negative result; null or an object of another type
            // gives 0, which treats it as equal.
            var valuation = obj as ValuationModel;

            if (valuation != null)
            {
                return Valuation.CompareTo(valuation.Valuation);
            }
            else
            {
                return 0;
            }
        }

        public object Clone()
        {
            return new ValuationModel()
            {
                Id = Id,
                RoundId = RoundId,
                Valuation = Valuation
            };
        }
    }
}
