/*
 * Single entry point that exposes one repository per kind of game data, from game settings to
 * tasks, plus an IsCreated flag for the whole store.
 */
namespace WeddingFun.Contracts.Interfaces
{
    public interface IDataService
    {
        IGameRepository Game { get; }
        ICompetitorsRepository Competitors { get; }
        IRoundsRepository Rounds { get; }
        IDomainsRepository Domains { get; }
        IValuationsRepository Valuations { get; }
        IQuestionsRepository Questions { get; }
        IAnswersRepository Answers { get; }
        ITasksRepository Tasks { get; }

        bool IsCreated { get; }
    }
}
