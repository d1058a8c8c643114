/*
 * Serializable task assigned to a competitor and a valuation, with a name, task text and an image
 * value. IsReady is computed rather than stored, equality and hashing use only Id, and Clone
 * copies the stored properties.
 */
using System;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;

namespace WeddingFun.Contracts.Models
{
    [Serializable]
    public class TaskModel : IIdentificable
    {
        public int Id { get; set; }
        public bool IsReady
        {
            get
            {
                // True only when both Name and Task are non-empty; Image is not checked.
                return !string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Task);
            }
        }
        public int ValuationId { get; set; }
        public int CompetitorId { get; set; }
        public string Name { get; set; }
        public string Task { get; set; }
        public string Image { get; set; }

        public TaskModel()
        {
            Id = Constants.ID_DEFAULT;
        }

        public override string ToString()
        {
            return Id + " " + CompetitorId + " " + Name;
        }

        public override bool Equals(object obj)
        {
            var task = obj as TaskModel;

            // Two tasks still at Constants.ID_DEFAULT compare equal regardless of their content.
            return task != null && Id == task.Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }

        public object Clone()
        {
            return new TaskModel()
            {
                CompetitorId = CompetitorId,
                Id = Id,
                Image = Image,
                Name = Name,
                Task = Task,
                ValuationId = ValuationId
            };
        }
    }
}
