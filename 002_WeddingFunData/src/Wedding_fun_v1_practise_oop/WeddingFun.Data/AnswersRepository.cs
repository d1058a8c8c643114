/*
 * Keeps answer records in their own file through the generic DbContext and returns them grouped by
 * question. Each read loads the whole stored set, filters it by QuestionId and orders it by Id.
 * Saves and deletes log a debug line and then pass straight to the base file operations, which
 * assign Ids and rewrite the file.
 */
using System.Collections.Concurrent;
using System.Linq;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;
using WeddingFun.Contracts.Models;
using NLog;

namespace WeddingFun.Data
{
     internal sealed class AnswersRepository : DbContext<AnswerModel>, IAnswersRepository
     {
          private readonly static Logger logger = LogManager.GetCurrentClassLogger();

          public AnswersRepository(string path) : base(path) { }

          public AnswerModel[] GetQuestionAnswerModels(int questionId)
          {
               logger.Debug("Get question answer models request");
               // A question with no stored answers yields an empty array rather than null.
               // QuestionsRepository uses this call for cascade deletes, and RoundsRepository uses
               // it for readiness checks.
               return GetItems().Where(x => x.QuestionId == questionId).OrderBy(x => x.Id).ToArray();
          }

          public void SaveAnswerModel(AnswerModel model)
          {
               logger.Debug("Save answer model request");
               SaveItem(model);
          }
          public void SaveAnswerModels(AnswerModel[] models)
          {
               logger.Debug("Save answer models request");
               // Each model goes through SaveItem on its own, so the file is read and rewritten
               // once per model, and each new model gets its Id before the next one is saved.
               foreach (var model in models)
               {
                    SaveItem(model);
               }
          }

          public void DeleteAnswerModel(AnswerModel model)
          {
               logger.Debug("Delete answer model request");
               DeleteItem(model);
          }
          public void DeleteAnswerModels(AnswerModel[] answers)
          {
               logger.Debug("Delete answer models request");
               // The whole array goes to the base in one call. An empty array changes nothing, and
               // an Id missing from the file makes the base throw InvalidOperationException.
               DeleteItems(answers);
          }
     }
}
