/*
 * Marks models that carry an integer Id and can be copied through ICloneable.
 */
using System;

namespace WeddingFun.Contracts.Interfaces
{
    public interface IIdentificable : ICloneable
    {
        int Id { get; set; }
    }
}
