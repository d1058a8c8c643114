/*
 * Serializable answer to a question, linked to it through QuestionId and flagged by IsCorrect; a
 * new answer starts with Id at Constants.ID_DEFAULT, and Clone copies every property.
 */
using System;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;

namespace WeddingFun.Contracts.Models
{
    [Serializable]
    public class AnswerModel : IIdentificable
    {
        public int Id { get; set; }
        public int QuestionId { get; set; }
        public string Text { get; set; }
        public bool IsCorrect { get; set; }

        public AnswerModel()
        {
            Id = Constants.ID_DEFAULT;
        }

        public object Clone()
        {
            return new AnswerModel()
            {
                Id = Id,
                IsCorrect = IsCorrect,
                QuestionId = QuestionId,
                Text = Text
            };
        }
    }
}
