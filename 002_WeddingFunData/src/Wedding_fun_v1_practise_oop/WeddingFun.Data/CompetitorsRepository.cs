/*
 * Stores competitor records in a file with an Id-keyed cache in front of it and exposes the bride
 * and groom as records under fixed Ids. CompetitorsReady scans every stored competitor and returns
 * false as soon as it finds one with an empty name or an empty main, happy or sad image.
 */
using System.Collections.Concurrent;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;
using WeddingFun.Contracts.Models;
using NLog;

namespace WeddingFun.Data
{
     internal sealed class CompetitorsRepository : CachedDbContext<CompetitorModel>, ICompetitorsRepository
     {
          private readonly static Logger logger = LogManager.GetCurrentClassLogger();

          public bool CompetitorsReady
          {
               get
               {
                    logger.Debug("Competitors ready request");
                    // An empty store never enters the loop, so the property returns true when no
                    // competitors are saved at all.
                    foreach (var item in GetItems())
                    {
                         if (string.IsNullOrEmpty(item.Name) || string.IsNullOrEmpty(item.MainImage) ||
                             string.IsNullOrEmpty(item.HappyImage) || string.IsNullOrEmpty(item.SadImage))
                         {
                              return false;
                         }
                    }
                    return true;
               }
          }

          public CompetitorsRepository(string competitorsPath) : base(competitorsPath) { }

          public CompetitorModel GetCompetitorModel(int id)
          {
               logger.Debug("Get competitor model request");
               return GetItem(id);
          }

          public CompetitorModel GetBrideModel()
          {
               logger.Debug("Get bride model request");
               // The dictionary lookup in GetItem throws KeyNotFoundException if no record has
               // been saved under ID_BRIDE.
               return GetItem(Constants.ID_BRIDE);
          }
          public void SetBrideModel(CompetitorModel bride)
          {
               logger.Debug("Set bride model request");
               // The model is saved under its own Id, and this method does not set that Id to
               // ID_BRIDE. GetBrideModel therefore finds the record only if the caller has already
               // set the Id to that value.
               SaveItem(bride);
          }

          public CompetitorModel GetGroomModel()
          {
               logger.Debug("Get groom model request");
               return GetItem(Constants.ID_GROOM);
          }
          public void SetGroomModel(CompetitorModel groom)
          {
               logger.Debug("Set groom model request");
               SaveItem(groom);
          }
     }
}
