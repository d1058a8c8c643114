/*
 * Contract for reading and replacing the single game settings model.
 */
using WeddingFun.Contracts.Models;

namespace WeddingFun.Contracts.Interfaces
{
    public interface IGameRepository : IRepository
    {
        GameModel GetGameModel();
        void SetGameModel(GameModel game);
    }
}
