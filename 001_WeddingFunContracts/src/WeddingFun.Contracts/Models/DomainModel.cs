/*
 * Serializable named domain with an integer Id; a new domain has Id at Constants.ID_DEFAULT and an
 * empty Name, and Clone copies both values.
 */
using System;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;

namespace WeddingFun.Contracts.Models
{
    [Serializable]
    public class DomainModel : IIdentificable
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public DomainModel()
        {
            Id = Constants.ID_DEFAULT;
            Name = "";
        }

        public override string ToString()
        {
            // A freshly created domain prints as "(-1, )".
            return "(" + Id + ", " + Name + ")";
        }

        public object Clone()
        {
            return new DomainModel()
            {
                Id = Id,
                Name = Name
            };
        }
    }
}
