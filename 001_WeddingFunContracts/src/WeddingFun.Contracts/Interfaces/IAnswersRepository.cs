/*
 * Contract for storing answers: fetches the answers of one question by its Id and saves or deletes
 * them singly or as arrays.
 */
using WeddingFun.Contracts.Models;

namespace WeddingFun.Contracts.Interfaces
{
    public interface IAnswersRepository : IRepository
    {
        AnswerModel[] GetQuestionAnswerModels(int questionId);
        void SaveAnswerModel(AnswerModel model);
        void SaveAnswerModels(AnswerModel[] models);
        void DeleteAnswerModel(AnswerModel model);
        void DeleteAnswerModels(AnswerModel[] answers);
    }
}
