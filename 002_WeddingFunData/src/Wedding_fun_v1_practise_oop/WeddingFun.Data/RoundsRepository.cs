/*
 * Stores round records in a file with an Id-keyed cache in front of it, under three fixed Ids, and
 * decides whether each round has enough content to be played. Rounds one and two are question
 * rounds, checked against the questions and answers repositories. Round three is a task round,
 * checked against the tasks repository. The Set methods pin each model to its fixed Id before
 * saving, so the matching Get methods find it.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;
using WeddingFun.Contracts.Models;
using NLog;

namespace WeddingFun.Data
{
     internal sealed class RoundsRepository : CachedDbContext<RoundModel>, IRoundsRepository
     {
          private readonly static Logger logger = LogManager.GetCurrentClassLogger();

          private readonly IQuestionsRepository questionsRepository;
          private readonly ITasksRepository tasksRepository;
          private readonly IAnswersRepository answersRepository;

          /// <summary>
          /// The round is loaded first, which throws KeyNotFoundException if it was never saved,
          /// and then its stored Id is checked. The three properties differ only in which round
          /// they load.
          /// </summary>
          public bool FirstRoundReady
          {
               get
               {
                    logger.Debug("Get first round ready request");
                    RoundModel firstRound = GetFirstRoundModel();
                    return IsRoundReady(firstRound.Id);
               }
          }
          public bool SecondRoundReady
          {
               get
               {
                    logger.Debug("Get second round ready request");                    
                    RoundModel secondRound = GetSecondRoundModel();
                    return IsRoundReady(secondRound.Id);
               }
          }
          public bool ThirdRoundReady
          {
               get
               {
                    logger.Debug("Get third round ready request");
                    RoundModel thirdRound = GetThirdRoundModel();
                    return IsRoundReady(thirdRound.Id);
               }
          }

          public RoundsRepository(string path, IQuestionsRepository questionsRepo, IAnswersRepository answersRepo, ITasksRepository tasksRepository) : base(path) 
          {
               this.questionsRepository = questionsRepo;
               this.answersRepository = answersRepo;
               this.tasksRepository = tasksRepository;
          }

          public RoundModel GetFirstRoundModel()
          {
               logger.Debug("Get first round model request");
               return GetItem(Constants.ID_FIRST_ROUND);
          }          
          public void SetFirstRoundModel(RoundModel firstRound)
          {
               logger.Debug("Set first round model request");
               // The Id is overwritten on the caller's object, so a model passed here always
               // replaces the stored first round.
               firstRound.Id = Constants.ID_FIRST_ROUND;
               SaveItem(firstRound);
          }

          public RoundModel GetSecondRoundModel()
          {
               logger.Debug("Get second round model request");
               return GetItem(Constants.ID_SECOND_ROUND);
          }
          public void SetSecondRoundModel(RoundModel secondRound)
          {
               logger.Debug("Set second round model requst");
               secondRound.Id = Constants.ID_SECOND_ROUND;
               SaveItem(secondRound);
          }

          public RoundModel GetThirdRoundModel()
          {
               logger.Debug("Get third round model requst");
               return GetItem(Constants.ID_THIRD_ROUND);
          }
          public void SetThirdRoundModel(RoundModel thirdRound)
          {
               logger.Debug("Set third round model requst");
               thirdRound.Id = Constants.ID_THIRD_ROUND;
               SaveItem(thirdRound);
          }

          public RoundModel GetRoundModel(int id)
          {
               logger.Debug("Get round model request");
               return GetItem(id);
          }
          public void SetRoundModel(RoundModel model)
          {
               logger.Debug("Set round model request");
               // Unlike the fixed-round setters, this keeps the model's own Id. ID_DEFAULT makes
               // SaveItem assign a new one.
               SaveItem(model);
          }

          /// <summary>
          /// Routes by Id: the first and second round Ids use the question check, the third uses
          /// the task check, and any other Id reaches the throw below.
          /// </summary>
          public bool IsRoundReady(int roundModelId)
          {
               if (roundModelId == Constants.ID_FIRST_ROUND)
               {
                    return IsQuestionRoundReady(Constants.ID_FIRST_ROUND);
               }
               if (roundModelId == Constants.ID_SECOND_ROUND)
               {
                    return IsQuestionRoundReady(Constants.ID_SECOND_ROUND);
               }
               if (roundModelId == Constants.ID_THIRD_ROUND)
               {
                    return IsTaskRoundReady(Constants.ID_THIRD_ROUND);
               }

               throw new NotSupportedException();//should never be thrown
          }
          private bool IsQuestionRoundReady(int roundModelId)
          {
               QuestionModel[] questions = questionsRepository.GetQuestionModelsByRound(roundModelId);
               // A round with zero questions is not ready. A question with zero answers still
               // passes, because the inner loop never runs for it.
               if (questions.Length == 0)
               {
                    return false;
               }

               foreach (var question in questions)
               {
                    if (string.IsNullOrEmpty(question.Question))
                    {
                         return false;
                    }
                    AnswerModel[] answers = answersRepository.GetQuestionAnswerModels(question.Id);
                    // One call reads the answers file per question, and the check stops at the
                    // first empty answer text.
                    foreach (var answer in answers)
                    {
                         if (string.IsNullOrEmpty(answer.Text))
                         {
                              return false;
                         }
                    }
               }
               return true;
          }
          private bool IsTaskRoundReady(int roundModelId)
          {
               // This checks every stored task, not only the tasks of one round. A store with no
               // tasks is not ready, and so is one where any task has an empty Name or Task.
               TaskModel[] tasks = tasksRepository.GetAllTasks();
               if (tasks.Length == 0)
               {
                    return false;
               }

               foreach (var task in tasks)
               {
                    if (string.IsNullOrEmpty(task.Name) || string.IsNullOrEmpty(task.Task))
                    {
                         return false;
                    }
               }
               return true;
          }
     }
}
