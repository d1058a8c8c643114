/*
 * Base contract shared by the repositories: a Create step and an IsCreated flag.
 */
namespace WeddingFun.Contracts.Interfaces
{
    public interface IRepository
    {
        bool IsCreated { get; }

        void Create();
    }
}
