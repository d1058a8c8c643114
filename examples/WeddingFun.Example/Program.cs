/*
 * Builds a dependency container that makes a DataService, resolves it, and calls Create on each of
 * the eight repositories that reports not yet created. It then seeds sample data: both
 * competitors, an active first round, and one question with its domain, valuation and two answers,
 * and prints them back. Domain, valuation and question are saved before the models that refer to
 * them, because a save fills in the Id that the next model copies.
 */
using System;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Models;
using WeddingFun.Contracts.Utils;
using WeddingFun.Data;

namespace WeddingFun.Example
{
    public static class Program
    {
        public static void Main()
        {
            // The lambda is the factory the container calls on Resolve; only the IDataService
            // signature is registered here.
            var container = IocContainer.Build().Register<IDataService>(() => new DataService());
            var data = container.Resolve<IDataService>();

            // Create runs only for repositories whose IsCreated is false, so a second run skips
            // the ones already created.
            foreach (IRepository repository in new IRepository[] { data.Game, data.Competitors, data.Rounds, data.Domains,
                data.Valuations, data.Questions, data.Answers, data.Tasks })
            {
                if (!repository.IsCreated)
                {
                    repository.Create();
                }
            }

            data.Competitors.SetBrideModel(CompetitorModel.CreateBride("Anna", "anna.png", "anna-happy.png", "anna-sad.png"));
            data.Competitors.SetGroomModel(CompetitorModel.CreateGroom("Peter", "peter.png", "peter-happy.png", "peter-sad.png"));
            data.Rounds.SetFirstRoundModel(new RoundModel() { Name = "First round", IsActive = true });

            var domain = new DomainModel() { Name = "Honeymoon" };
            data.Domains.SaveDomainModel(domain);
            // The round is referred to by its fixed constant Id, matching the first round set just
            // above, not by an Id read back from a save.
            var valuation = new ValuationModel() { RoundId = Constants.ID_FIRST_ROUND, Valuation = 100 };
            data.Valuations.SaveValuationModel(valuation);
            var question = new QuestionModel()
            {
                RoundId = Constants.ID_FIRST_ROUND,
                DomainId = domain.Id,
                ValuationId = valuation.Id,
                Question = "Where do they go after the wedding?"
            };
            data.Questions.SaveQuestionModel(question);
            // Both answers take question.Id, which is filled in only after
            // SaveQuestionWithAnswer-style ordering: the question save must come first.
            data.Answers.SaveAnswerModels(new[]
            {
                new AnswerModel() { QuestionId = question.Id, Text = "Paris", IsCorrect = true },
                new AnswerModel() { QuestionId = question.Id, Text = "Rome" }
            });

            Console.WriteLine("Database: " + Constants.DatabasePath);
            Console.WriteLine("Bride: " + data.Competitors.GetBrideModel());
            Console.WriteLine("Groom: " + data.Competitors.GetGroomModel());
            Console.WriteLine("Question " + question.Id + " in domain " + data.Domains.GetDomainModel(domain.Id).Name
                + " for " + data.Valuations.GetValuationModel(valuation.Id).Valuation + ":");
            // Answers print in the order GetQuestionAnswerModels returns them; only the correct
            // one gets the suffix.
            foreach (var answer in data.Answers.GetQuestionAnswerModels(question.Id))
            {
                Console.WriteLine("  " + answer.Text + (answer.IsCorrect ? " (correct)" : ""));
            }
            // The tests expect readiness to need all three competitor images and, for the first
            // round, text on every question and answer, which the seeded data supplies.
            Console.WriteLine("Competitors ready: " + data.Competitors.CompetitorsReady);
            Console.WriteLine("First round ready: " + data.Rounds.FirstRoundReady);
        }
    }
}
