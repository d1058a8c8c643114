/*
 * Keeps valuation records in their own file and offers listing, filtering by round, lookup by Id,
 * saving, and deleting by model or by Id, all through the DbContext base operations with a debug
 * log line first.
 */
using System.Collections.Concurrent;
using System.Linq;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;
using WeddingFun.Contracts.Models;
using NLog;

namespace WeddingFun.Data
{
     internal sealed class ValuationsRepository : DbContext<ValuationModel>, IValuationsRepository
     {  
          private readonly static Logger logger = LogManager.GetCurrentClassLogger();

          public ValuationsRepository(string path) : base(path) { }

          public ValuationModel[] GetAllValuations()
          {
               logger.Debug("Get get all valuations");
               return GetItems().ToArray();
          }
          public ValuationModel[] GetValuationModelsByRound(int roundId)
          {
               logger.Debug("Get first round valuations model request");
               // A round with no valuations yields an empty array. The filter compares RoundId
               // only and does not sort.
               return GetItems().Where(x => x.RoundId == roundId).ToArray();
          }
          public ValuationModel GetValuationModel(int id)
          {
               logger.Debug("Get valuation model request");
               return GetItem(id);
          }
          public void SaveValuationModel(ValuationModel model)
          {
               logger.Debug("Save valuation model request");
               SaveItem(model);
          }

          public void DeleteValuationModel(ValuationModel model)
          {
               logger.Debug("Delete valuation model request");
               DeleteItem(model);
          }
          /// <summary>
          /// Deleting by Id goes through the same base path as deleting by model. An Id that is not
          /// stored throws InvalidOperationException.
          /// </summary>
          public void DeleteValuationModel(int id)
          {
               logger.Debug("Delete valuation model request");
               DeleteItem(id);
          }          
     }
}
