/*
 * Contract for the three game rounds: each has its own getter and setter and can also be reached
 * by Id, with a readiness flag per round and IsRoundReady for the by-Id case.
 */
using WeddingFun.Contracts.Models;

namespace WeddingFun.Contracts.Interfaces
{
    public interface IRoundsRepository : IRepository
    {
        RoundModel GetFirstRoundModel();
        void SetFirstRoundModel(RoundModel firstRound);
        RoundModel GetSecondRoundModel();
        void SetSecondRoundModel(RoundModel secondRound);
        RoundModel GetThirdRoundModel();
        void SetThirdRoundModel(RoundModel thirdRound);
        RoundModel GetRoundModel(int id);
        void SetRoundModel(RoundModel model);

        bool FirstRoundReady { get; }
        bool SecondRoundReady { get; }
        bool ThirdRoundReady { get; }
        bool IsRoundReady(int id);
    }
}
