/*
 * Contract for questions: lists all of them or those of one round, saves or deletes one, and
 * bulk-deletes questions tied to a valuation Id or a domain Id.
 */
using WeddingFun.Contracts.Models;

namespace WeddingFun.Contracts.Interfaces
{
    public interface IQuestionsRepository : IRepository
    {
        QuestionModel[] GetAllQuestions();
        QuestionModel[] GetQuestionModelsByRound(int roundId);
        void SaveQuestionModel(QuestionModel model);
        void DeleteQuestionModel(QuestionModel model);
        void DeleteQuestionModelsByValuation(int valuationId);
        void DeleteQuestionModelsByDomain(int domainId);
    }
}
