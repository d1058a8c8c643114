/*
 * Resolves a service by type, optionally passing up to four typed arguments to the factory
 * registered for that exact argument list.
 */
namespace WeddingFun.Contracts.Interfaces
{
    public interface IServiceProvider
    {
        TService Resolve<TService>();
        TService Resolve<TService, TArg1>(TArg1 arg1);
        TService Resolve<TService, TArg1, TArg2>(TArg1 arg1, TArg2 arg2);
        TService Resolve<TService, TArg1, TArg2, TArg3>(TArg1 arg1, TArg2 arg2, TArg3 arg3);
        TService Resolve<TService, TArg1, TArg2, TArg3, TArg4>(TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4);
    }
}
