/*
 * Contract for domains: lists all of them, fetches one by Id, and saves or deletes a given domain.
 */
using WeddingFun.Contracts.Models;

namespace WeddingFun.Contracts.Interfaces
{
    public interface IDomainsRepository : IRepository
    {
        DomainModel[] GetDomainModels();
        void SaveDomainModel(DomainModel domainModel);
        void DeleteDomainModel(DomainModel domainModel);
        DomainModel GetDomainModel(int id);
    }
}
