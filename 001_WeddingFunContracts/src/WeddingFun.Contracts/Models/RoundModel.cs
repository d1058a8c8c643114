/*
 * Serializable round record with a name, an active flag, two countdown switches and a
 * string-to-string Settings map; a new round starts with Id at Constants.ID_DEFAULT and Settings
 * null.
 */
using System;
using System.Collections.Generic;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;

namespace WeddingFun.Contracts.Models
{
    [Serializable]
    public class RoundModel : IIdentificable
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public bool RoundCountdownEnabled { get; set; }
        public bool QuestionCountdownEnabled { get; set; }
        public Dictionary<string, string> Settings { get; set; }

        public RoundModel()
        {
            Id = Constants.ID_DEFAULT;
        }

        public object Clone()
        {
            // Settings is copied by reference, so the clone and the original share one dictionary
            // and edits to its entries show in both.
            return new RoundModel()
            {
                Id = Id,
                IsActive = IsActive,
                Name = Name,
                QuestionCountdownEnabled = QuestionCountdownEnabled,
                RoundCountdownEnabled = RoundCountdownEnabled,
                Settings = Settings
            };
        }
    }
}
