/*
 * Minimal service container. Factories are registered as Func delegates taking zero to four
 * arguments and stored in one dictionary under a ServiceKey built from the service type and the
 * exact delegate type, so the same service can have one factory per argument list. Build creates
 * an empty container, and the Register overloads return it for chaining. Each Resolve call looks
 * up the key for the matching arity and invokes the factory again; a missing key raises
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using WeddingFun.Contracts.Interfaces;

namespace WeddingFun.Contracts.Utils
{
    public sealed class ServiceKey
    {
        public Type ServiceType { get; private set; }

        /// <summary>
        /// Part of the hash, so it must not change once the key is stored in a dictionary.
        /// </summary>
        public Type FactoryType { get; set; }

        public ServiceKey(Type serviceType, Type factoryType)
        {
            this.ServiceType = serviceType;
            this.FactoryType = factoryType;
        }

        public override bool Equals(object obj)
        {
            var key = obj as ServiceKey;

            if (key == null)
            {
                return false;
            }

            return this.ServiceType == key.ServiceType && this.FactoryType == key.FactoryType;
        }

        public override int GetHashCode()
        {
            int typeHash = this.ServiceType.GetHashCode();
            int factoryHash = this.FactoryType.GetHashCode();

            // XOR of the two type hashes; this agrees with Equals because equal keys have equal
            // types.
            int hash = typeHash ^ factoryHash;

            return hash;
        }
    }

    public sealed class IocContainer : WeddingFun.Contracts.Interfaces.IServiceProvider
    {
        /// <summary>
        /// Values are the stored Func delegates; each value's type matches the FactoryType of its
        /// key, and the cast in Resolve relies on that.
        /// </summary>
        private Dictionary<ServiceKey, object> factories = new Dictionary<ServiceKey, object>();

        private IocContainer()
        {
        }

        public IocContainer Register<TService>(Func<TService> factory)
        {
            this.Register<TService, Func<TService>>(factory);

            return this;
        }

        public IocContainer Register<TService, TArg>(Func<TArg, TService> factory)
        {
            this.Register<TService, Func<TArg, TService>>(factory);

            return this;
        }

        public IocContainer Register<TService, TArg1, TArg2>(Func<TArg1, TArg2, TService> factory)
        {
            this.Register<TService, Func<TArg1, TArg2, TService>>(factory);

            return this;
        }

        public IocContainer Register<TService, TArg1, TArg2, TArg3>(Func<TArg1, TArg2, TArg3, TService> factory)
        {
            this.Register<TService, Func<TArg1, TArg2, TArg3, TService>>(factory);

            return this;
        }

        public IocContainer Register<TService, TArg1, TArg2, TArg3, TArg4>(Func<TArg1, TArg2, TArg3, TArg4, TService> factory)
        {
            this.Register<TService, Func<TArg1, TArg2, TArg3, TArg4, TService>>(factory);

            return this;
        }

        private void Register<TService, TFactoryFunc>(TFactoryFunc factory)
        {
            var key = new ServiceKey(typeof(TService), typeof(TFactoryFunc));

            // Dictionary.Add throws ArgumentException when the same service is registered twice
            // with the same argument types.
            this.factories.Add(key, factory);
        }

        public TService Resolve<TService>()
        {
            return this.Resolve<TService, Func<TService>>((f) => f.Invoke());
        }

        public TService Resolve<TService, TArg1>(TArg1 arg1)
        {
            // A factory registered with no arguments does not satisfy this overload, because the
            // keys differ by delegate type.
            return this.Resolve<TService, Func<TArg1, TService>>((f) => f.Invoke(arg1));
        }

        public TService Resolve<TService, TArg1, TArg2>(TArg1 arg1, TArg2 arg2)
        {
            return this.Resolve<TService, Func<TArg1, TArg2, TService>>((f) => f.Invoke(arg1, arg2));
        }

        public TService Resolve<TService, TArg1, TArg2, TArg3>(TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            return this.Resolve<TService, Func<TArg1, TArg2, TArg3, TService>>((f) => f.Invoke(arg1, arg2, arg3));
        }

        public TService Resolve<TService, TArg1, TArg2, TArg3, TArg4>(TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4)
        {
            return this.Resolve<TService, Func<TArg1, TArg2, TArg3, TArg4, TService>>((f) => f.Invoke(arg1, arg2, arg3, arg4));
        }

        /// <summary>
        /// The invoker closes over the caller's arguments and only passes them to the stored
        /// factory, so the factory runs once per Resolve and nothing is cached.
        /// </summary>
        private TService Resolve<TService, TFunc>(Func<TFunc, TService> invoker)
        {
            var key = new ServiceKey(typeof(TService), typeof(TFunc));

            if (this.factories.ContainsKey(key))
            {
                var factoryFunc = (TFunc)this.factories[key];

                return invoker.Invoke(factoryFunc);
            }

            if (invoker.Target != null)
            {
                // Builds the message from the invoker's target text: angle brackets become spaces,
                // square brackets become angle brackets, and everything before the first '<' is
                // dropped, e.g. "X[Y]" becomes "<Y>".
                var textMessage = invoker.Target.ToString().Replace('<', ' ').Replace('>', ' ');
                textMessage = textMessage.Replace('[', '<').Replace(']', '>');

                var firstIndex = textMessage.IndexOf('<');

                textMessage = textMessage.Substring(firstIndex);

                throw new NotSupportedException("Missing initializer: " + textMessage);
            }
            else
            {
                throw new NotSupportedException("Missing initializer: " + invoker.ToString());
            }
        }

        /// <summary>
        /// The private constructor makes this the only way to obtain a container.
        /// </summary>
        public static IocContainer Build()
        {
            return new IocContainer();
        }
    }
}
