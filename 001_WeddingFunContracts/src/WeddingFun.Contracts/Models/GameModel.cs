/*
 * Serializable game settings record holding only an Id, which starts at Constants.ID_DEFAULT, and
 * the GameDurationOn switch; Clone copies both values.
 */
using System;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;

namespace WeddingFun.Contracts.Models
{
    [Serializable]
    public class GameModel : IIdentificable
    {
        public int Id { get; set; }
        public bool GameDurationOn { get; set; }

        public GameModel()
        {
            Id = Constants.ID_DEFAULT;
        }

        public object Clone()
        {
            return new GameModel()
            {
                Id = Id,
                GameDurationOn = GameDurationOn
            };
        }
    }
}
