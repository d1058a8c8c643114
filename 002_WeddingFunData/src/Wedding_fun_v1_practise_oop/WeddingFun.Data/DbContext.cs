/*
 * Persists a Dictionary<int, T> keyed by item Id as one BinarySerializer blob in a single file.
 * Every operation reads the whole file, deserializes it, changes the dictionary and serializes it
 * back, and no state is kept between calls. Create must run first to write an empty dictionary,
 * because the save and delete paths index into the deserialized result. Subclasses add typed
 * methods on top of these protected virtual operations.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;
using NLog;

namespace WeddingFun.Data
{
     internal abstract class DbContext<T> : IRepository where T : IIdentificable
     {
          private static readonly Logger logger = LogManager.GetCurrentClassLogger();

          private readonly string path;

          /// <summary>
          /// This checks only that the file exists, not that it holds valid data. Reading through
          /// Get with FileMode.OpenOrCreate creates a missing file empty, so any read also makes
          /// this true.
          /// </summary>
          public bool IsCreated
          {
               get { return File.Exists(path); }
          }

          public DbContext(string path)
          {
               this.path = path;
          }

          /// <summary>
          /// Writes a serialized empty dictionary, the state that SaveItem and GetItems expect to
          /// find.
          /// </summary>
          public void Create()
          {
               Dictionary<int, T> defaultContext = new Dictionary<int, T>();
               byte[] newFile = BinarySerializer.Serialize(defaultContext);
               Set(path, newFile);
          }

          protected virtual T GetItem(int id)
          {
               byte[] file = Get(path);
               Dictionary<int, T> context = BinarySerializer.Deserialize<Dictionary<int, T>>(file);
               // The Dictionary indexer throws KeyNotFoundException for an Id that is not stored.
               return context[id];
          }
          protected virtual IQueryable<T> GetItems()
          {
               byte[] file = Get(path);
               Dictionary<int, T> context = BinarySerializer.Deserialize<Dictionary<int, T>>(file);
               if (context == null)
               {
                    return null;
               }
               return context.Values.AsQueryable();
          }

          protected virtual void SaveItem(T item)
          {
               byte[] bytesFile = Get(path);
               Dictionary<int, T> context = BinarySerializer.Deserialize<Dictionary<int, T>>(bytesFile);
               // An item carrying ID_DEFAULT is treated as new and gets the next Id. For example,
               // with stored keys 1, 2 and 5 it becomes 6, and on an empty store it becomes 1. The
               // Id is written back into the caller's object.
               if (item.Id == Constants.ID_DEFAULT)
               {
                    if (context.Count > 0)
                    {
                         item.Id = context.Keys.Max() + 1;
                    }
                    else
                    {
                         item.Id = 1;
                    }

                    context.Add(item.Id, item);
               }
               else if (context.ContainsKey(item.Id))
               {
                    // An existing Id is replaced in place, so saving works as an upsert.
                    context[item.Id] = item;
               }
               else
               {
                    // An explicit Id that is not stored yet is added under that Id, and no
                    // renumbering happens.
                    context.Add(item.Id, item);
               }

               byte[] newFile = BinarySerializer.Serialize(context);
               Set(path, newFile);
          }

          protected virtual void DeleteItem(T item)
          {
               // This is a virtual call, so an override of DeleteItem(int) in a subclass, such as
               // the cache update in CachedDbContext, also runs on this path.
               DeleteItem(item.Id);
          }

          protected virtual void DeleteItem(int id)
          {
               byte[] file = Get(path);
               Dictionary<int, T> context = BinarySerializer.Deserialize<Dictionary<int, T>>(file);

               // should fail if one e.g. doesn't exists
               if (context.ContainsKey(id))
               {
                    context.Remove(id);

                    byte[] newFile = BinarySerializer.Serialize(context);
                    Set(path, newFile);
               }
               else
               {
                    throw new InvalidOperationException("Attempt to delete item which is not in repository. Item ID: " + id);
               }
          }
          protected virtual void DeleteItems(T[] itemsToDelete)
          {
               byte[] file = Get(path);
               Dictionary<int, T> context = BinarySerializer.Deserialize<Dictionary<int, T>>(file);

               // The file is rewritten after each removal. If a later item is missing, the
               // exception leaves the earlier removals saved. A duplicate Id in the array throws
               // on its second occurrence, because the first occurrence already removed it.
               foreach (var item in itemsToDelete)
               {
                    if (context.ContainsKey(item.Id))
                    {
                         context.Remove(item.Id);

                         byte[] newFile = BinarySerializer.Serialize(context);
                         Set(path, newFile);
                    }
                    else
                    {
                         throw new InvalidOperationException("Attempt to delete item which is not in repository: " + item);
                    }
               }
          }

          private bool Set(string fileName, byte[] item)
          {
               // The whole buffer is written from the start of the file, and the method always
               // returns true.
               using (FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write))
               {
                    fs.Write(item, 0, item.Length);
                    fs.Close();
               }
               return true;
          }

          private byte[] Get(string fileName)
          {
               using (FileStream fileStream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Read))
               {
                    // The stream is read in chunks of 16384 bytes into a MemoryStream until Read
                    // returns 0, so files of any length come back whole. A missing file is created
                    // and yields an empty array.
                    byte[] bytesFile = new byte[16384];

                    using (MemoryStream ms = new MemoryStream())
                    {
                         int read;
                         while ((read = fileStream.Read(bytesFile, 0, bytesFile.Length)) > 0)
                         {
                              ms.Write(bytesFile, 0, read);
                         }

                         return ms.ToArray();
                    }
               }
          }
     }
}
