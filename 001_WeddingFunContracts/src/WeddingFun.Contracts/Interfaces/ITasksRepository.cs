/*
 * Contract for tasks: lists all of them and saves or deletes one.
 */
using WeddingFun.Contracts.Models;

namespace WeddingFun.Contracts.Interfaces
{
    public interface ITasksRepository : IRepository
    {
        TaskModel[] GetAllTasks();
        void SaveTaskModel(TaskModel model);
        void DeleteTaskModel(TaskModel model);
    }
}
