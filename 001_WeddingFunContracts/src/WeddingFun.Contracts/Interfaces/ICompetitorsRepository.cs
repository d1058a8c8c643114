/*
 * Contract for the two competitors: looks one up by Id, gets or sets the bride and groom, and
 * reports CompetitorsReady.
 */
using WeddingFun.Contracts.Models;

namespace WeddingFun.Contracts.Interfaces
{
    public interface ICompetitorsRepository : IRepository
    {
        CompetitorModel GetCompetitorModel(int id);
        CompetitorModel GetBrideModel();
        void SetBrideModel(CompetitorModel bride);
        CompetitorModel GetGroomModel();
        void SetGroomModel(CompetitorModel groom);

        bool CompetitorsReady { get; }
    }
}
