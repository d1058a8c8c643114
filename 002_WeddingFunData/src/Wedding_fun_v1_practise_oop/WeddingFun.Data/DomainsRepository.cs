/*
 * Keeps domain records in their own file and offers listing, lookup by Id, saving and deleting,
 * each a thin wrapper that logs a debug line before calling the DbContext base operation.
 */
using System.Collections.Concurrent;
using System.Linq;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Models;
using WeddingFun.Contracts.Utils;
using NLog;

namespace WeddingFun.Data
{
     internal sealed class DomainsRepository : DbContext<DomainModel>, IDomainsRepository
     {
          private readonly static Logger logger = LogManager.GetCurrentClassLogger();

          public DomainsRepository(string path) : base(path) { }

          public DomainModel[] GetDomainModels()
          {
               logger.Debug("Get first round domain models request");
               // The whole stored set comes back in dictionary value order, without filtering or
               // sorting.
               return GetItems().ToArray();
          }
          public DomainModel GetDomainModel(int id)
          {
               logger.Debug("Get domain model request");
               return GetItem(id);
          }
          public void SaveDomainModel(DomainModel domainModel)
          {
               logger.Debug("Save domain model request");
               SaveItem(domainModel);
          }
          public void DeleteDomainModel(DomainModel domainModel)
          {
               logger.Debug("Delete domain model request");
               DeleteItem(domainModel);
          }
     }
}
