/*
 * Layers an in-memory ConcurrentDictionary keyed by Id over the file-backed DbContext. Every save
 * or delete runs the base file operation first and only then updates the dictionary. If the file
 * step throws, the dictionary is left as it was. Reads are not overridden, so they still go to the
 * file.
 */
using System.Collections.Concurrent;
using WeddingFun.Contracts.Interfaces;
using WeddingFun.Contracts.Utils;

namespace WeddingFun.Data
{
     internal class CachedDbContext<T> : DbContext<T> where T : class, IIdentificable
     {
          private readonly ConcurrentDictionary<int, T> cache;

          public CachedDbContext(string path) : base(path)
          {
               cache = new ConcurrentDictionary<int, T>();
          }

          protected override void SaveItem(T item)
          {
               // The base call runs first because it may assign the Id, for example max key plus
               // one for an item carrying ID_DEFAULT. The item is then cached under that assigned
               // Id.
               base.SaveItem(item);
               cache[item.Id] = item;
          }

          protected override void DeleteItem(int id)
          {
               base.DeleteItem(id);
               if (cache.ContainsKey(id))
               {
                    T itemToRemove = default(T);
                    // The result of TryRemove is passed to Guard.IsTrue. It is removed only when
                    // ContainsKey has just reported the key as present.
                    Guard.IsTrue(cache.TryRemove(id, out itemToRemove));
               }
          }
          protected override void DeleteItem(T item)
          {
               // The base DeleteItem(T) calls the virtual DeleteItem(int), which dispatches to the
               // override above and already drops the cache entry. On that path the check below
               // finds nothing to remove.
               base.DeleteItem(item);
               if (cache.ContainsKey(item.Id))
               {
                    Guard.IsTrue(cache.TryRemove(item.Id, out item));
               }
          }
          protected override void DeleteItems(T[] itemsToDelete)
          {
               // If any Id is missing, the base throws before this loop runs, so the cache keeps
               // all of its entries even though earlier removals were already written to the file.
               base.DeleteItems(itemsToDelete);

               T itemToRemove = default(T);
               foreach (var item in itemsToDelete)
               {
                    if (cache.ContainsKey(item.Id))
                    {
                         Guard.IsTrue(cache.TryRemove(item.Id, out itemToRemove));
                    }
               }
          }
     }
}
