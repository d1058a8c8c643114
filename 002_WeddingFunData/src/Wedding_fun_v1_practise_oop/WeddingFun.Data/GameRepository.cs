/*
 * Stores one game record in its own file, always under key 1, so reading and writing always refer
 * to the same single entry.
 */
using System.Collections.Concurrent;
using WeddingFun.Contracts.Utils;
using WeddingFun.Contracts.Models;
using WeddingFun.Contracts.Interfaces;
using NLog;

namespace WeddingFun.Data
{
     internal sealed class GameRepository : DbContext<GameModel>, IGameRepository
     {
          private readonly static Logger logger = LogManager.GetCurrentClassLogger();

          public GameRepository(string path) : base(path) { }
                  
          public GameModel GetGameModel()
          {
               logger.Debug("Get game model request");
               return GetItem(1);
          }
          public void SetGameModel(GameModel game)
          {
               logger.Debug("Set game model request");
               // Forcing the Id to 1 makes SaveItem replace the one record instead of assigning a
               // new Id. It also changes the caller's object.
               game.Id = 1;
               SaveItem(game);
          }
     }
}
