/*
 * Contract for valuations: lists all of them or those of one round, fetches one by Id, saves one,
 * and deletes either by model or by Id.
 */
using WeddingFun.Contracts.Models;

namespace WeddingFun.Contracts.Interfaces
{
    public interface IValuationsRepository : IRepository
    {
        ValuationModel[] GetValuationModelsByRound(int roundId);
        ValuationModel GetValuationModel(int id);
        void SaveValuationModel(ValuationModel model);
        void DeleteValuationModel(ValuationModel model);
        void DeleteValuationModel(int id);
        ValuationModel[] GetAllValuations();
    }
}
