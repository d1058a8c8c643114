/*
 * Throws when a condition fails: NotNull raises NullReferenceException for null, and IsTrue and
 * IsFalse raise NotSupportedException when the flag has the wrong value.
 */
using System;

namespace WeddingFun.Contracts.Utils
{
    public sealed class Guard
    {
        public static void NotNull(object item)
        {
            if (item == null)
            {
                throw new NullReferenceException("Guard null reference condition violated");
            }
        }

        public static void IsTrue(bool item)
        {
            if (!item)
            {
                throw new NotSupportedException("Guard is true condition violated");
            }
        }

        public static void IsFalse(bool item)
        {
            if (item)
            {
                throw new NotSupportedException("Guard is false condition violated");
            }
        }
    }
}
