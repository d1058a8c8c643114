/*
 * Serializable question tied to a round, a valuation, a competitor and optionally a domain, with
 * text, an image value and an IsReady flag. Equality and hashing use only Id, and Clone copies
 * every property.
 */
using System;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;

namespace WeddingFun.Contracts.Models
{
    [Serializable]
    public class QuestionModel : IIdentificable
    {
        public int Id { get; set; }
        public int RoundId { get; set; }
        /// <summary>
        /// Nullable, so a question may carry no domain Id at all.
        /// </summary>
        public int? DomainId { get; set; }
        public bool IsReady { get; set; }
        public int ValuationId { get; set; }
        public int CompetitorId { get; set; }
        public string Question { get; set; }
        public string Image { get; set; }

        public QuestionModel()
        {
            Id = Constants.ID_DEFAULT;
        }

        public override bool Equals(object obj)
        {
            var question = obj as QuestionModel;

            // Only Id is compared: two questions still at Constants.ID_DEFAULT are equal even when
            // their text differs, so a set or dictionary keeps just one of them.
            return question != null && Id == question.Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }

        public override string ToString()
        {
            return "(" + Id + ")";
        }

        public object Clone()
        {
            return new QuestionModel()
            {
                Id = Id,
                RoundId = RoundId,
                DomainId = DomainId,
                IsReady = IsReady,
                ValuationId = ValuationId,
                CompetitorId = CompetitorId,
                Question = Question,
                Image = Image
            };
        }
    }
}
