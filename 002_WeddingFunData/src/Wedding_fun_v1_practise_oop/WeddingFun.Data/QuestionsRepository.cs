/*
 * Keeps question records in their own file and holds a reference to the answers repository so that
 * it can remove child answers along with questions. The bulk deletes first collect the matching
 * questions, then delete each question's answers, and only then delete the questions themselves in
 * one base call.
 */
using System.Collections.Concurrent;
using System.Linq;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;
using WeddingFun.Contracts.Models;
using NLog;

namespace WeddingFun.Data
{
     internal sealed class QuestionsRepository : DbContext<QuestionModel>, IQuestionsRepository
     {
          private readonly static Logger logger = LogManager.GetCurrentClassLogger();

          /// <summary>
          /// This is set once by DataService to the same answers repository it exposes, so cascade
          /// deletes act on the shared answer file.
          /// </summary>
          readonly IAnswersRepository answersRepository;

          public QuestionsRepository(string path,IAnswersRepository answersRepository) : base(path)
          {
               this.answersRepository = answersRepository;
          }

          public QuestionModel[] GetAllQuestions()
          {
               logger.Debug("Get all question models request");
               return GetItems().ToArray();
          }
          public QuestionModel[] GetQuestionModelsByRound(int roundId)
          {
               logger.Debug("Get round question models request");
               // A round with no questions yields an empty array, which RoundsRepository treats as
               // not ready.
               return GetItems().Where(x => x.RoundId == roundId).ToArray();
          }

          public void SaveQuestionModel(QuestionModel model)
          {
               logger.Debug("Save question model request");
               SaveItem(model);
          }

          public void DeleteQuestionModel(QuestionModel model)
          {
               logger.Debug("Delete question model request");
               DeleteItem(model); 
          }
          public void DeleteQuestionModelsByValuation(int valuationId)
          {
               logger.Debug("Delete question models by validation request");
               // The matches are copied to an array before anything is deleted, so the loop and
               // DeleteItems work on a fixed list while the files change.
               QuestionModel[] questionsToRemove = GetItems().Where(x => x.ValuationId == valuationId).ToArray();

               foreach (var question in questionsToRemove)
               {
                    AnswerModel[] answersToRemove = answersRepository.GetQuestionAnswerModels(question.Id);
                    answersRepository.DeleteAnswerModels(answersToRemove);
               }

               // delete the object after the child so that unexpected error (e.g. system shutdown) won't take effect
               DeleteItems(questionsToRemove);
          }
          public void DeleteQuestionModelsByDomain(int domainId)
          {
               logger.Debug("Delete question models by domain request");
               // Questions with no DomainId are skipped before comparing, so reading
               // DomainId.Value cannot throw for them. An unmatched domain deletes nothing.
               QuestionModel[] questionsToRemove = GetItems().Where(x=>x.DomainId.HasValue).Where(x => x.DomainId.Value == domainId).ToArray();

               foreach (var question in questionsToRemove)
               {
                    AnswerModel[] answersToRemove = answersRepository.GetQuestionAnswerModels(question.Id);
                    answersRepository.DeleteAnswerModels(answersToRemove);
               }

               DeleteItems(questionsToRemove);
          }
     }
}
