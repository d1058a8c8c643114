/*
 * Builds one file-backed repository for each kind of game data and exposes them through
 * interface-typed properties. Every file path is formed from Constants.DatabasePath, a fixed name
 * and Constants.DatabaseFileExtension. The constructor creates the repositories in dependency
 * order, so the answers repository exists before the questions and rounds repositories that
 * receive it. IsCreated reports whether every backing file is already on disk.
 */
using System.Collections.Concurrent;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;
using WeddingFun.Contracts.Models;

namespace WeddingFun.Data
{
     public sealed class DataService : IDataService
     {
          #region Instance variables
          /// <summary>
          /// The path is built by plain string concatenation, with no separator added between
          /// DatabasePath and the name. Any separator must already be part of DatabasePath.
          /// </summary>
          private readonly string gamePath = Constants.DatabasePath + "game" + Constants.DatabaseFileExtension;
          private readonly string competitorsPath = Constants.DatabasePath + "competitors" + Constants.DatabaseFileExtension;
          private readonly string roundsPath = Constants.DatabasePath + "rounds" + Constants.DatabaseFileExtension;
          private readonly string domainsPath = Constants.DatabasePath + "domains" + Constants.DatabaseFileExtension;
          private readonly string valuationsPath = Constants.DatabasePath + "valuations" + Constants.DatabaseFileExtension;
          private readonly string questionsPath = Constants.DatabasePath + "questions" + Constants.DatabaseFileExtension;
          private readonly string answersPath = Constants.DatabasePath + "answers" + Constants.DatabaseFileExtension;
          private readonly string tasksPath = Constants.DatabasePath + "tasks" + Constants.DatabaseFileExtension;
          #endregion

          #region Class properties
          public IGameRepository Game
          {
               get { return this.game; }
          }
          public ICompetitorsRepository Competitors
          {
               get { return this.competitors; }
          }
          public IRoundsRepository Rounds
          {
               get { return this.rounds; }
          }
          public IDomainsRepository Domains
          {
                get { return this.domains; }
          }
          public IValuationsRepository Valuations
          {
               get { return this.valuations; }
          }
          public IQuestionsRepository Questions
          {
                get { return this.questions; }
          }
          public IAnswersRepository Answers 
          { 
               get { return this.answers; }
          }
          public ITasksRepository Tasks 
          {
               get { return this.tasks; } 
          }
          /// <summary>
          /// This is true only when all eight files exist, because each repository's IsCreated
          /// checks File.Exists on its own path. A single missing file makes the whole service
          /// report false.
          /// </summary>
          public bool IsCreated 
          { 
               get 
               {
                    return game.IsCreated && competitors.IsCreated && rounds.IsCreated
                         && domains.IsCreated && valuations.IsCreated
                         && questions.IsCreated && answers.IsCreated
                         && tasks.IsCreated;
               } 
          }
          #endregion

          #region Repositories
          private readonly IGameRepository game;
          private readonly ICompetitorsRepository competitors;
          private readonly IRoundsRepository rounds;
          private readonly IDomainsRepository domains;
          private readonly IValuationsRepository valuations;
          private readonly IQuestionsRepository questions;
          private readonly IAnswersRepository answers;
          private readonly ITasksRepository tasks;
          #endregion

          public DataService()
          {
               // The directory check runs before any repository is built, and its result goes to
               // Guard.IsTrue.
               Guard.IsTrue(Constants.DatabaseDirectory.Exists);
               game = new GameRepository(gamePath);
               competitors = new CompetitorsRepository(competitorsPath);
               // Answers must be created before questions, and questions, answers and tasks before
               // rounds. The later constructors store these references for cascade deletes and
               // readiness checks.
               answers = new AnswersRepository(answersPath);
               questions = new QuestionsRepository(questionsPath, answers);
               tasks = new TasksRepository(tasksPath);
               rounds = new RoundsRepository(roundsPath, questions, answers, tasks);
               domains = new DomainsRepository(domainsPath);
               valuations = new ValuationsRepository(valuationsPath);             
          }
     }
}
