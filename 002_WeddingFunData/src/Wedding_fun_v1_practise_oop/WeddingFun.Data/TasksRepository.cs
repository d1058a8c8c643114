/*
 * Keeps task records in their own file and offers listing, saving and deleting as thin wrappers
 * over the DbContext base operations. Each one logs a debug line first.
 */
using System.Collections.Concurrent;
using System.Linq;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;
using WeddingFun.Contracts.Models;
using NLog;

namespace WeddingFun.Data
{
     internal class TasksRepository : DbContext<TaskModel>, ITasksRepository
     {
          private readonly static Logger logger = LogManager.GetCurrentClassLogger();

          public TasksRepository(string path) : base(path) { }
          
          public TaskModel[] GetAllTasks()
          {
               logger.Debug("Get all task models request");
               // Returns all stored tasks without filtering. RoundsRepository relies on this full
               // list for the third-round readiness check.
               return GetItems().ToArray();
          }
          public void SaveTaskModel(TaskModel model)
          {
               logger.Debug("Save task model request");
               SaveItem(model);
          }
          public void DeleteTaskModel(TaskModel model)
          {
               logger.Debug("Delete task model request");
               DeleteItem(model);
          }
     }
}
