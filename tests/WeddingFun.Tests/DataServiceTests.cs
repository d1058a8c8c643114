/*
 * Integration tests for DataService against the real database folder on disk. They cover creating
 * the eight repository files, storing the game, competitor and round models, the readiness rules
 * of the three rounds, Id assignment on save, and listing and deleting domains, valuations,
 * questions, answers and tasks, including the cascade from deleted questions to their answers.
 * Each test calls Create on every repository it uses before touching it, and the asserts expect
 * Create to start a repository empty, for example the first two domains saved get Ids 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Models;
using WeddingFun.Contracts.Utils;
using WeddingFun.Data;
using Xunit;

// DataService keeps its files in one folder of the machine: no two tests may use it at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WeddingFun.Tests
{
    public class DataServiceTests
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own DataService even
        /// though the files on disk are shared.
        /// </summary>
        private readonly DataService data = new DataService();

        [Fact]
        public void OpensTheEightRepositoryFilesInTheDatabaseFolder()
        {
            // Removes the folder with its contents so a new service finds no files and IsCreated
            // must be false.
            Directory.Delete(Constants.DatabasePath, true);

            var service = new DataService();
            Assert.False(service.IsCreated);
            foreach (IRepository repository in new IRepository[] { service.Game, service.Competitors, service.Rounds,
                service.Domains, service.Valuations, service.Questions, service.Answers, service.Tasks })
            {
                repository.Create();
            }

            // The service as a whole reports created only after all eight repositories are.
            Assert.True(service.IsCreated);
            // Each repository keeps one file named after it with the .wfd extension; sorting makes
            // the comparison independent of the order GetFiles returns.
            Assert.Equal(new[] { "answers", "competitors", "domains", "game", "questions", "rounds", "tasks", "valuations" },
                Directory.GetFiles(Constants.DatabasePath, "*.wfd").Select(Path.GetFileNameWithoutExtension).OrderBy(x => x));
        }

        [Fact]
        public void KeepsTheGameSettingsUnderIdOne()
        {
            data.Game.Create();
            // The model is saved with no Id and read back with Id 1, the fixed Id of the game
            // settings.
            data.Game.SetGameModel(new GameModel() { GameDurationOn = true });

            Assert.True(data.Game.GetGameModel().GameDurationOn);
            Assert.Equal(1, data.Game.GetGameModel().Id);
        }

        [Fact]
        public void KeepsTheCompetitorsAndTellsWhetherTheyAreReady()
        {
            data.Competitors.Create();
            data.Competitors.SetBrideModel(CompetitorModel.CreateBride("Anna", "main", "happy", "sad"));
            data.Competitors.SetGroomModel(CompetitorModel.CreateGroom("Peter", "main", "happy", "sad"));

            Assert.Equal("Anna", data.Competitors.GetBrideModel().Name);
            Assert.Equal("Peter", data.Competitors.GetGroomModel().Name);
            Assert.True(data.Competitors.GetCompetitorModel(Constants.ID_GROOM).IsGroom);
            Assert.True(data.Competitors.CompetitorsReady);

            // A missing sad image alone makes CompetitorsReady false, so every competitor image
            // must be set.
            data.Competitors.SetGroomModel(CompetitorModel.CreateGroom("Peter", "main", "happy", null));
            Assert.False(data.Competitors.CompetitorsReady);
        }

        [Fact]
        public void KeepsTheRoundsWithTheirFlagsAndSettings()
        {
            data.Rounds.Create();
            data.Rounds.SetFirstRoundModel(new RoundModel() { Name = "First", IsActive = true });
            data.Rounds.SetSecondRoundModel(new RoundModel() { Name = "Second", RoundCountdownEnabled = true });
            data.Rounds.SetThirdRoundModel(new RoundModel() { Name = "Third", QuestionCountdownEnabled = true,
                Settings = new Dictionary<string, string>() { { Constants.SETTINGS_THIRD_ROUND_DEVICE, Constants.DEFAULT_AUDIO_ID } } });
            // SetRoundModel accepts any Id, here 4, beyond the three named rounds.
            data.Rounds.SetRoundModel(new RoundModel() { Id = 4, Name = "Fourth" });

            Assert.True(data.Rounds.GetFirstRoundModel().IsActive);
            Assert.True(data.Rounds.GetSecondRoundModel().RoundCountdownEnabled);
            Assert.True(data.Rounds.GetThirdRoundModel().QuestionCountdownEnabled);
            // The Settings dictionary survives the store and read by key.
            Assert.Equal(Constants.DEFAULT_AUDIO_ID, data.Rounds.GetRoundModel(Constants.ID_THIRD_ROUND).Settings[Constants.SETTINGS_THIRD_ROUND_DEVICE]);
            Assert.Equal("Fourth", data.Rounds.GetRoundModel(4).Name);
        }

        [Fact]
        public void QuestionRoundsAreReadyWhenEveryQuestionAndAnswerHasText()
        {
            CreateQuestionRepositories();
            // A round with no questions is not ready.
            data.Rounds.SetFirstRoundModel(new RoundModel());
            data.Rounds.SetSecondRoundModel(new RoundModel());
            Assert.False(data.Rounds.FirstRoundReady);

            // One question with text and one answer with text make the first round ready, while
            // the second round still has no questions and stays not ready.
            var answer = SaveQuestionWithAnswer(new QuestionModel() { RoundId = Constants.ID_FIRST_ROUND, Question = "Where?" });
            Assert.True(data.Rounds.FirstRoundReady);
            Assert.False(data.Rounds.SecondRoundReady);

            // An empty answer text counts like a missing one.
            answer.Text = "";
            data.Answers.SaveAnswerModel(answer);
            Assert.False(data.Rounds.IsRoundReady(Constants.ID_FIRST_ROUND));

            // A question with empty text keeps the second round not ready even though its answer
            // has text.
            SaveQuestionWithAnswer(new QuestionModel() { RoundId = Constants.ID_SECOND_ROUND, Question = "" });
            Assert.False(data.Rounds.SecondRoundReady);
        }

        [Fact]
        public void ThirdRoundIsReadyWhenEveryTaskHasANameAndATask()
        {
            // The third round depends on tasks, not on questions and answers.
            data.Rounds.Create();
            data.Tasks.Create();
            data.Rounds.SetThirdRoundModel(new RoundModel());
            Assert.False(data.Rounds.ThirdRoundReady);

            var task = new TaskModel() { Name = "Waltz", Task = "Dance a waltz" };
            data.Tasks.SaveTaskModel(task);
            Assert.True(data.Rounds.ThirdRoundReady);

            task.Task = null;
            data.Tasks.SaveTaskModel(task);
            Assert.False(data.Rounds.IsRoundReady(Constants.ID_THIRD_ROUND));
            // Readiness is defined only for the three named rounds; Id 4 throws although
            // SetRoundModel accepts it.
            Assert.Throws<NotSupportedException>(() => data.Rounds.IsRoundReady(4));
        }

        [Fact]
        public void GivesNewDomainsTheNextIdAndDeletesThem()
        {
            data.Domains.Create();
            var music = new DomainModel() { Name = "Music" };
            var travel = new DomainModel() { Name = "Travel" };
            // Models saved without an Id get the next free one, 1 then 2; saving travel again with
            // Id 2 updates it rather than adding a third domain.
            data.Domains.SaveDomainModel(music);
            data.Domains.SaveDomainModel(travel);
            Assert.Equal(new[] { 1, 2 }, new[] { music.Id, travel.Id });

            travel.Name = "Trips";
            data.Domains.SaveDomainModel(travel);
            data.Domains.DeleteDomainModel(music);
            Assert.Equal("Trips", data.Domains.GetDomainModel(2).Name);
            Assert.Equal(new[] { 2 }, data.Domains.GetDomainModels().Select(x => x.Id));
        }

        [Fact]
        public void ListsAndDeletesValuations()
        {
            data.Valuations.Create();
            var low = new ValuationModel() { RoundId = Constants.ID_FIRST_ROUND, Valuation = 100 };
            var high = new ValuationModel() { RoundId = Constants.ID_FIRST_ROUND, Valuation = 200 };
            var other = new ValuationModel() { RoundId = Constants.ID_SECOND_ROUND, Valuation = 300 };
            foreach (var valuation in new[] { low, high, other })
            {
                data.Valuations.SaveValuationModel(valuation);
            }

            // The by-round list filters on RoundId and leaves out the second round's 300; its
            // order is not asserted, hence the OrderBy.
            Assert.Equal(new[] { 100, 200 }, data.Valuations.GetValuationModelsByRound(Constants.ID_FIRST_ROUND).Select(x => x.Valuation).OrderBy(x => x));
            Assert.Equal(300, data.Valuations.GetValuationModel(other.Id).Valuation);
            // Deletion works both by model and by Id.
            data.Valuations.DeleteValuationModel(low);
            data.Valuations.DeleteValuationModel(high.Id);
            Assert.Equal(new[] { other.Id }, data.Valuations.GetAllValuations().Select(x => x.Id));
        }

        [Fact]
        public void ListsAndDeletesQuestions()
        {
            CreateQuestionRepositories();
            var first = new QuestionModel() { RoundId = Constants.ID_FIRST_ROUND };
            var second = new QuestionModel() { RoundId = Constants.ID_SECOND_ROUND };
            data.Questions.SaveQuestionModel(first);
            data.Questions.SaveQuestionModel(second);

            // These comparisons rely on model equality by Id, so they hold even if the stored
            // instances are copies.
            Assert.Equal(new[] { second }, data.Questions.GetQuestionModelsByRound(Constants.ID_SECOND_ROUND));
            data.Questions.DeleteQuestionModel(first);
            Assert.Equal(new[] { second }, data.Questions.GetAllQuestions());
        }

        [Fact]
        public void DeletingQuestionsByValuationOrDomainDeletesTheirAnswers()
        {
            CreateQuestionRepositories();
            // Question Ids are filled in by the saves; deleting valuation 5 removes only the first
            // question and deleting domain 7 only the second, while the third shares valuation 6
            // but has domain 8 and stays with its answer.
            var byValuation = SaveQuestionWithAnswer(new QuestionModel() { ValuationId = 5 });
            var byDomain = SaveQuestionWithAnswer(new QuestionModel() { ValuationId = 6, DomainId = 7 });
            var kept = SaveQuestionWithAnswer(new QuestionModel() { ValuationId = 6, DomainId = 8 });

            data.Questions.DeleteQuestionModelsByValuation(5);
            data.Questions.DeleteQuestionModelsByDomain(7);

            Assert.Equal(new[] { kept.QuestionId }, data.Questions.GetAllQuestions().Select(x => x.Id));
            Assert.Empty(data.Answers.GetQuestionAnswerModels(byValuation.QuestionId));
            Assert.Empty(data.Answers.GetQuestionAnswerModels(byDomain.QuestionId));
            Assert.Single(data.Answers.GetQuestionAnswerModels(kept.QuestionId));
        }

        [Fact]
        public void ListsAQuestionsAnswersByIdAndDeletesThem()
        {
            data.Answers.Create();
            // An answer saved with a preset Id keeps it; the later batch saves Id 1 and one answer
            // without Id, which gets 3, one past the highest stored Id 2.
            var second = new AnswerModel() { Id = 2, QuestionId = 1, Text = "Paris" };
            data.Answers.SaveAnswerModel(second);
            data.Answers.SaveAnswerModels(new[] { new AnswerModel() { Id = 1, QuestionId = 1, Text = "Rome" },
                new AnswerModel() { QuestionId = 2, Text = "Oslo" } });

            // Rome comes before Paris though Paris was saved first, so the list follows Id order,
            // not save order.
            Assert.Equal(new[] { "Rome", "Paris" }, data.Answers.GetQuestionAnswerModels(1).Select(x => x.Text));
            data.Answers.DeleteAnswerModel(second);
            // Passes the answers read back for question 1, which by now is only Rome since Paris
            // was just deleted.
            data.Answers.DeleteAnswerModels(data.Answers.GetQuestionAnswerModels(1));
            Assert.Empty(data.Answers.GetQuestionAnswerModels(1));
            Assert.Equal(3, data.Answers.GetQuestionAnswerModels(2).Single().Id);
        }

        [Fact]
        public void DeletingWhatIsNotStoredThrows()
        {
            data.Answers.Create();

            // Deleting an Id that is not stored throws InvalidOperationException, both for a
            // single model and in a batch.
            Assert.Throws<InvalidOperationException>(() => data.Answers.DeleteAnswerModel(new AnswerModel() { Id = 1 }));
            Assert.Throws<InvalidOperationException>(() => data.Answers.DeleteAnswerModels(new[] { new AnswerModel() { Id = 1 } }));
        }

        [Fact]
        public void ListsAndDeletesTasks()
        {
            data.Tasks.Create();
            var waltz = new TaskModel() { Name = "Waltz" };
            data.Tasks.SaveTaskModel(waltz);
            data.Tasks.SaveTaskModel(new TaskModel() { Name = "Song" });

            // Deleting by model removes only that task and keeps the other.
            data.Tasks.DeleteTaskModel(waltz);
            Assert.Equal(new[] { "Song" }, data.Tasks.GetAllTasks().Select(x => x.Name));
        }

        /// <summary>
        /// Round readiness reads questions and answers, so these tests create all three
        /// repositories.
        /// </summary>
        private void CreateQuestionRepositories()
        {
            data.Rounds.Create();
            data.Questions.Create();
            data.Answers.Create();
        }

        /// <summary>
        /// The question must be saved before the answer is built, because the save fills in
        /// question.Id that the answer refers to; the returned answer's QuestionId lets callers
        /// find the question again.
        /// </summary>
        private AnswerModel SaveQuestionWithAnswer(QuestionModel question)
        {
            data.Questions.SaveQuestionModel(question);
            var answer = new AnswerModel() { QuestionId = question.Id, Text = "Paris" };
            data.Answers.SaveAnswerModel(answer);
            return answer;
        }
    }
}
