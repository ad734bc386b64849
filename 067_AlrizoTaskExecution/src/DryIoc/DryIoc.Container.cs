// Stand-in for the rest of DryIoc (the IoC container whose interfaces and enums this part embeds in
// DryIoc.cs): Container, Factory and its kinds, Request, Scope, Reuse, ResolutionRules and the
// Registrator/Resolver extensions. DryIoc is not served by the package registry here, and the
// embedded interfaces name these classes, so they build in this assembly; only what this part calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;

namespace DryIoc
{
    /// <summary>Thrown when the container can not register or resolve a service.</summary>
    public class ContainerException : InvalidOperationException
    {
        public ContainerException(string message) : base(message) { }
    }

    /// <summary>Key under which a registration without a service key is kept: each further registration
    /// without a key is kept beside the earlier ones under the next key, in registration order.</summary>
    public sealed class DefaultKey
    {
        private static readonly List<DefaultKey> _pool = new List<DefaultKey>();
        public static readonly DefaultKey Value = Of(0);
        public readonly int RegistrationOrder;
        private DefaultKey(int registrationOrder) { RegistrationOrder = registrationOrder; }
        public DefaultKey Next() => Of(RegistrationOrder + 1);
        private static DefaultKey Of(int registrationOrder)
        {
            lock (_pool)
            {
                while (_pool.Count <= registrationOrder)
                    _pool.Add(new DefaultKey(_pool.Count));
                return _pool[registrationOrder];
            }
        }
        public override string ToString() => "DefaultKey#" + RegistrationOrder;
    }

    public sealed class KV<K, V>
    {
        public readonly K Key;
        public readonly V Value;
        public KV(K key, V value) { Key = key; Value = value; }
    }

    public sealed class Ref<T> where T : class
    {
        private T _value;
        public Ref(T value = null) { _value = value; }
        public T Value => _value;

        /// <summary>Replaces the value by getNew(old) atomically and returns the old value.</summary>
        public T Swap(Func<T, T> getNew)
        {
            while (true)
            {
                var old = _value;
                if (Interlocked.CompareExchange(ref _value, getNew(old), old) == old)
                    return old;
            }
        }
    }

    /// <summary>An array that only grows; Append returns the index of the added item.</summary>
    public sealed class AppendableArray<T>
    {
        private T[] _items = new T[0];
        private readonly object _sync = new object();
        public int Length => _items.Length;
        public T Get(int index) => _items[index];

        public int Append(T item)
        {
            lock (_sync)
            {
                var items = new T[_items.Length + 1];
                Array.Copy(_items, items, _items.Length);
                items[_items.Length] = item;
                _items = items;
                return items.Length - 1;
            }
        }
    }

    public sealed class RegistryWeakRef
    {
        private readonly WeakReference _ref;
        public RegistryWeakRef(IRegistry registry) { _ref = new WeakReference(registry); }
        public bool IsAlive => _ref.IsAlive;
        public IRegistry Target => (_ref.Target as IRegistry) ?? throw new ContainerException("The container is already garbage collected.");
    }

    /// <summary>Keeps reused instances by factory id and disposes the disposable ones with itself.</summary>
    public sealed class Scope : IDisposable
    {
        private readonly Dictionary<int, object> _items = new Dictionary<int, object>();
        private readonly List<object> _order = new List<object>();
        private readonly object _sync = new object();
        private bool _disposed;

        public object GetOrAdd(int id, Func<object> factory)
        {
            lock (_sync)
            {
                if (_disposed)
                    throw new ContainerException("The scope is disposed.");
                if (_items.TryGetValue(id, out var item))
                    return item;
            }
            var created = factory();
            lock (_sync)
            {
                if (_items.TryGetValue(id, out var item))
                    return item;
                _items[id] = created;
                _order.Add(created);
                return created;
            }
        }

        public void Dispose()
        {
            object[] items;
            lock (_sync)
            {
                if (_disposed) return;
                _disposed = true;
                items = _order.ToArray();
                _items.Clear();
                _order.Clear();
            }
            // Disposes in the reverse order of creation.
            for (int i = items.Length - 1; i >= 0; i--)
                (items[i] as IDisposable)?.Dispose();
        }
    }

    /// <summary>The chain of services being resolved, from the resolution root to the current dependency.</summary>
    public sealed class Request
    {
        public readonly Request Parent;
        public readonly Type ServiceType;
        public readonly object ServiceKey;
        public Factory ResolvedFactory { get; private set; }

        private Request(Request parent, Type serviceType, object serviceKey)
        {
            Parent = parent;
            ServiceType = serviceType ?? throw new ArgumentNullException(nameof(serviceType));
            ServiceKey = serviceKey;
        }

        public static Request CreateResolutionRoot(Type serviceType, object serviceKey = null)
            => new Request(null, serviceType, serviceKey);

        public Request Push(Type serviceType, object serviceKey = null)
            => new Request(this, serviceType, serviceKey);

        public Type ImplementationType => ResolvedFactory?.ImplementationType;

        /// <summary>Binds the factory; a factory that already stands higher in the chain is a recursive dependency.</summary>
        public Request ResolveWith(Factory factory)
        {
            for (var p = Parent; p != null; p = p.Parent)
                if (p.ResolvedFactory != null && p.ResolvedFactory.FactoryID == factory.FactoryID)
                    throw new ContainerException("Recursive dependency is detected in resolution of " + this + ".");
            ResolvedFactory = factory;
            return this;
        }

        public override string ToString()
        {
            var s = ServiceType.FullName + (ServiceKey == null ? "" : " with key '" + ServiceKey + "'");
            return Parent == null ? s : s + " <- " + Parent;
        }
    }

    public abstract class FactorySetup
    {
        public abstract FactoryType FactoryType { get; }
        public virtual object Metadata => null;
    }

    public class ServiceSetup : FactorySetup
    {
        public static readonly ServiceSetup Default = new ServiceSetup(null);
        private readonly object _metadata;
        protected ServiceSetup(object metadata) { _metadata = metadata; }
        public static ServiceSetup With(object metadata = null) => metadata == null ? Default : new ServiceSetup(metadata);
        public override FactoryType FactoryType => FactoryType.Service;
        public override object Metadata => _metadata;
    }

    /// <summary>Creates the expression of a service; a reuse wraps it so the instance is kept.</summary>
    public abstract class Factory
    {
        private static int _lastFactoryID;

        public readonly int FactoryID;
        public readonly IReuse Reuse;
        public readonly FactorySetup Setup;

        protected Factory(IReuse reuse = null, FactorySetup setup = null)
        {
            FactoryID = Interlocked.Increment(ref _lastFactoryID);
            Reuse = reuse;
            Setup = setup ?? ServiceSetup.Default;
        }

        public FactoryType FactoryType => Setup.FactoryType;

        public virtual Type ImplementationType => null;

        public virtual void VerifyBeforeRegistration(Type serviceType, IRegistry registry) { }

        public abstract Expression CreateExpression(Request request, IRegistry registry);

        public Expression GetExpression(Request request, IRegistry registry)
        {
            request = request.ResolvedFactory == null ? request.ResolveWith(this) : request;
            var expr = CreateExpression(request, registry);
            var decorated = registry.GetDecoratorExpressionOrDefault(request);
            if (decorated != null)
                expr = decorated;
            return Reuse == null ? expr : Reuse.Of(request, registry, FactoryID, expr);
        }

        public override string ToString() => GetType().Name + " #" + FactoryID + (ImplementationType == null ? "" : " of " + ImplementationType);
    }

    /// <summary>Creates the service with its constructor; each parameter is resolved from the registry.</summary>
    public class ReflectionFactory : Factory
    {
        private readonly Type _implementationType;
        private readonly GetConstructor _getConstructor;

        public ReflectionFactory(Type implementationType, IReuse reuse = null, GetConstructor getConstructor = null, FactorySetup setup = null)
            : base(reuse, setup)
        {
            _implementationType = implementationType ?? throw new ArgumentNullException(nameof(implementationType));
            if (implementationType.IsAbstract || implementationType.IsInterface)
                throw new ContainerException("Expecting a concrete implementation type but found " + implementationType + ".");
            _getConstructor = getConstructor;
        }

        public override Type ImplementationType => _implementationType;

        public GetConstructor Constructor => _getConstructor;

        public override void VerifyBeforeRegistration(Type serviceType, IRegistry registry)
        {
            var implType = _implementationType;
            if (implType.IsGenericTypeDefinition)
            {
                if (!serviceType.IsGenericTypeDefinition)
                    throw new ContainerException("Open generic " + implType + " can only be registered for an open generic service, not " + serviceType + ".");
                return;
            }
            if (!serviceType.IsAssignableFrom(implType))
                throw new ContainerException(implType + " does not implement " + serviceType + ".");
        }

        public override Expression CreateExpression(Request request, IRegistry registry)
        {
            var ctor = _getConstructor != null ? _getConstructor(_implementationType) : SelectConstructor(_implementationType, request, registry);
            if (ctor == null)
                throw new ContainerException("Unable to select a constructor of " + _implementationType + ".");
            var resolver = Expression.Constant(registry, typeof(IResolver));
            var args = ctor.GetParameters().Select(p => (Expression)Expression.Convert(
                Expression.Call(typeof(Resolver).GetMethod(nameof(Resolver.ResolveDependency), BindingFlags.Static | BindingFlags.NonPublic),
                    resolver, Expression.Constant(p.ParameterType, typeof(Type)),
                    Expression.Constant(p.HasDefaultValue, typeof(bool)),
                    Expression.Constant(p.HasDefaultValue ? p.DefaultValue : null, typeof(object))),
                p.ParameterType));
            return Expression.New(ctor, args);
        }

        /// <summary>
        /// The only public constructor; with several, the one with the most parameters that the
        /// registry can all give (or that have default values).
        /// </summary>
        private static ConstructorInfo SelectConstructor(Type type, Request request, IRegistry registry)
        {
            var ctors = type.GetConstructors();
            if (ctors.Length <= 1)
                return ctors.FirstOrDefault();
            return ctors.OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => p.HasDefaultValue
                    || registry.GetOrAddFactory(request.Push(p.ParameterType), IfUnresolved.ReturnNull) != null));
        }
    }

    /// <summary>A factory whose expression comes from a delegate.</summary>
    public class ExpressionFactory : Factory
    {
        private readonly Func<Request, IRegistry, Expression> _getExpression;

        public ExpressionFactory(Func<Request, IRegistry, Expression> getExpression, IReuse reuse = null, FactorySetup setup = null)
            : base(reuse, setup)
        {
            _getExpression = getExpression ?? throw new ArgumentNullException(nameof(getExpression));
        }

        public override Expression CreateExpression(Request request, IRegistry registry) => _getExpression(request, registry);
    }

    /// <summary>A factory that calls a user delegate with the resolver.</summary>
    public class DelegateFactory : Factory
    {
        private readonly Func<IResolver, object> _factoryDelegate;

        public DelegateFactory(Func<IResolver, object> factoryDelegate, IReuse reuse = null, FactorySetup setup = null)
            : base(reuse, setup)
        {
            _factoryDelegate = factoryDelegate ?? throw new ArgumentNullException(nameof(factoryDelegate));
        }

        public override Expression CreateExpression(Request request, IRegistry registry)
        {
            return Expression.Convert(
                Expression.Invoke(Expression.Constant(_factoryDelegate), Expression.Constant(registry, typeof(IResolver))),
                request.ServiceType);
        }
    }

    public static class Reuse
    {
        public static readonly IReuse Transient = null;
        public static readonly IReuse Singleton = new ScopedReuse(r => r.SingletonScope);
        public static readonly IReuse InCurrentScope = new ScopedReuse(r => r.CurrentScope);

        private sealed class ScopedReuse : IReuse
        {
            private static readonly MethodInfo GetOrAddMethod = typeof(Scope).GetMethod(nameof(Scope.GetOrAdd));
            private readonly Func<IRegistry, Scope> _getScope;
            public ScopedReuse(Func<IRegistry, Scope> getScope) { _getScope = getScope; }

            public Expression Of(Request request, IRegistry registry, int factoryID, Expression factoryExpr)
            {
                var create = Expression.Lambda<Func<object>>(Expression.Convert(factoryExpr, typeof(object)));
                return Expression.Convert(
                    Expression.Call(Expression.Constant(_getScope(registry)), GetOrAddMethod, Expression.Constant(factoryID), create),
                    factoryExpr.Type);
            }
        }
    }

    /// <summary>Turns an unregistered request into a factory, or null when the rule does not apply.</summary>
    public delegate Factory ResolveUnregisteredServiceRule(Request request, IRegistry registry);

    public sealed class ResolutionRules
    {
        public static readonly ResolutionRules Default = new ResolutionRules(new ResolveUnregisteredServiceRule[]
        {
            OpenGenericsSupport.ResolveOpenGenerics,
            OpenGenericsSupport.ResolveEnumerableOrArray,
        });

        public readonly ResolveUnregisteredServiceRule[] ForUnregisteredService;

        private ResolutionRules(ResolveUnregisteredServiceRule[] rules)
        {
            ForUnregisteredService = rules ?? new ResolveUnregisteredServiceRule[0];
        }

        /// <summary>New rules with the given rules for unregistered services, tried in order.</summary>
        public ResolutionRules With(params ResolveUnregisteredServiceRule[] rules) => new ResolutionRules(rules);
    }

    public static class OpenGenericsSupport
    {
        /// <summary>A closed generic service is made from the open generic registration of its definition.</summary>
        public static readonly ResolveUnregisteredServiceRule ResolveOpenGenerics = (request, registry) =>
        {
            var serviceType = request.ServiceType;
            if (!serviceType.IsGenericType || serviceType.IsGenericTypeDefinition)
                return null;
            var openFactory = registry.GetFactoryOrDefault(serviceType.GetGenericTypeDefinition(), request.ServiceKey) as ReflectionFactory;
            if (openFactory == null || !openFactory.ImplementationType.IsGenericTypeDefinition)
                return null;
            var closedType = openFactory.ImplementationType.MakeGenericType(serviceType.GetGenericArguments());
            return new ReflectionFactory(closedType, openFactory.Reuse, openFactory.Constructor, openFactory.Setup);
        };

        /// <summary>T[] and IEnumerable&lt;T&gt; give every registered T.</summary>
        public static readonly ResolveUnregisteredServiceRule ResolveEnumerableOrArray = (request, registry) =>
        {
            var serviceType = request.ServiceType;
            Type itemType = null;
            if (serviceType.IsArray)
                itemType = serviceType.GetElementType();
            else if (serviceType.IsGenericType && serviceType.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                itemType = serviceType.GetGenericArguments()[0];
            if (itemType == null)
                return null;
            var resolveAll = typeof(Resolver).GetMethod(nameof(Resolver.ResolveAll), BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(itemType);
            return new ExpressionFactory((r, reg) =>
            {
                Expression items = Expression.Call(resolveAll, Expression.Constant(reg, typeof(IRegistry)), Expression.Constant(null));
                if (serviceType.IsArray)
                    items = Expression.Call(typeof(Enumerable).GetMethod(nameof(Enumerable.ToArray)).MakeGenericMethod(itemType), items);
                return items;
            });
        };
    }

    /// <summary>All services of one type, optionally of one key.</summary>
    public sealed class Many<TService>
    {
        public readonly IEnumerable<TService> Items;
        public Many(IEnumerable<TService> items) { Items = items; }
    }

    public class Container : IRegistry, IDisposable
    {
        private readonly object _sync = new object();
        private readonly Dictionary<FactoryType, Dictionary<Type, List<KV<object, Factory>>>> _registry =
            new Dictionary<FactoryType, Dictionary<Type, List<KV<object, Factory>>>>();
        private readonly Dictionary<Tuple<Type, object>, Factory> _ruleFactories = new Dictionary<Tuple<Type, object>, Factory>();
        private readonly Dictionary<Tuple<Type, object>, FactoryDelegate> _compiled = new Dictionary<Tuple<Type, object>, FactoryDelegate>();
        private readonly AppendableArray<object> _resolutionState = new AppendableArray<object>();
        private bool _disposed;

        public Container(ResolutionRules resolutionRules = null)
        {
            ResolutionRules = new Ref<ResolutionRules>(resolutionRules ?? DryIoc.ResolutionRules.Default);
            SelfWeakRef = new RegistryWeakRef(this);
            SingletonScope = new Scope();
            CurrentScope = new Scope();
        }

        public RegistryWeakRef SelfWeakRef { get; }
        public Ref<ResolutionRules> ResolutionRules { get; }
        public Scope CurrentScope { get; }
        public Scope SingletonScope { get; }

        private static object NormalizeKey(object serviceKey) => serviceKey ?? DefaultKey.Value;
        /// <summary>Stands for "no key" in the resolve cache, apart from the first default key.</summary>
        private static readonly object NoKey = new object();

        #region IRegistrator

        public void Register(Factory factory, Type serviceType, object serviceKey, IfAlreadyRegistered ifAlreadyRegistered)
        {
            if (factory == null) throw new ArgumentNullException(nameof(factory));
            if (serviceType == null) throw new ArgumentNullException(nameof(serviceType));
            ThrowIfDisposed();
            factory.VerifyBeforeRegistration(serviceType, this);
            var key = NormalizeKey(serviceKey);
            lock (_sync)
            {
                if (!_registry.TryGetValue(factory.FactoryType, out var byType))
                    _registry[factory.FactoryType] = byType = new Dictionary<Type, List<KV<object, Factory>>>();
                if (!byType.TryGetValue(serviceType, out var list))
                    byType[serviceType] = list = new List<KV<object, Factory>>();
                if (serviceKey == null)
                {
                    // Without a key only Keep and Update look at an earlier default (the last one); otherwise
                    // the registration is added as one more default.
                    var last = list.FindLastIndex(kv => kv.Key is DefaultKey);
                    if (last >= 0)
                    {
                        if (ifAlreadyRegistered == IfAlreadyRegistered.KeepRegistered)
                            return;
                        if (ifAlreadyRegistered == IfAlreadyRegistered.UpdateRegistered)
                            list[last] = new KV<object, Factory>(list[last].Key, factory);
                        else
                            list.Add(new KV<object, Factory>(list.Where(kv => kv.Key is DefaultKey).Select(kv => (DefaultKey)kv.Key).OrderBy(k => k.RegistrationOrder).Last().Next(), factory));
                    }
                    else
                        list.Add(new KV<object, Factory>(key, factory));
                    ClearCaches();
                    return;
                }
                var index = list.FindIndex(kv => Equals(kv.Key, key));
                if (index >= 0)
                {
                    switch (ifAlreadyRegistered)
                    {
                        case IfAlreadyRegistered.KeepRegistered:
                            return;
                        case IfAlreadyRegistered.UpdateRegistered:
                            list[index] = new KV<object, Factory>(key, factory);
                            break;
                        default:
                            throw new ContainerException("Service " + serviceType + " with key '" + key + "' is already registered.");
                    }
                }
                else
                {
                    list.Add(new KV<object, Factory>(key, factory));
                }
                ClearCaches();
            }
        }

        public bool IsRegistered(Type serviceType, object serviceKey, FactoryType factoryType, Func<Factory, bool> condition)
        {
            var key = NormalizeKey(serviceKey);
            lock (_sync)
            {
                return _registry.TryGetValue(factoryType, out var byType)
                    && byType.TryGetValue(serviceType, out var list)
                    && list.Any(kv => (serviceKey == null ? kv.Key is DefaultKey : Equals(kv.Key, key)) && (condition == null || condition(kv.Value)));
            }
        }

        public void Unregister(Type serviceType, object serviceKey, FactoryType factoryType, Func<Factory, bool> condition)
        {
            var key = NormalizeKey(serviceKey);
            lock (_sync)
            {
                if (_registry.TryGetValue(factoryType, out var byType) && byType.TryGetValue(serviceType, out var list))
                {
                    // Without a key every registration of the type goes.
                    list.RemoveAll(kv => (serviceKey == null || Equals(kv.Key, key)) && (condition == null || condition(kv.Value)));
                    if (list.Count == 0)
                        byType.Remove(serviceType);
                }
                ClearCaches();
            }
        }

        private void ClearCaches()
        {
            _compiled.Clear();
            _ruleFactories.Clear();
        }

        #endregion

        #region IResolver

        public object ResolveDefault(Type serviceType, IfUnresolved ifUnresolved) => ResolveKeyed(serviceType, null, ifUnresolved);

        public object ResolveKeyed(Type serviceType, object serviceKey, IfUnresolved ifUnresolved)
        {
            if (serviceType == null) throw new ArgumentNullException(nameof(serviceType));
            ThrowIfDisposed();
            var cacheKey = Tuple.Create(serviceType, serviceKey ?? NoKey);
            FactoryDelegate compiled;
            lock (_sync)
                _compiled.TryGetValue(cacheKey, out compiled);
            if (compiled == null)
            {
                var request = Request.CreateResolutionRoot(serviceType, serviceKey);
                var factory = GetOrAddFactory(request, ifUnresolved);
                if (factory == null)
                    return null;
                var expr = factory.GetExpression(request, this);
                var state = Expression.Parameter(typeof(AppendableArray<object>), "state");
                var current = Expression.Parameter(typeof(Scope), "currentScope");
                var resolution = Expression.Parameter(typeof(Scope), "resolutionScope");
                compiled = Expression.Lambda<FactoryDelegate>(Expression.Convert(expr, typeof(object)), state, current, resolution).Compile();
                lock (_sync)
                    _compiled[cacheKey] = compiled;
            }
            return compiled(_resolutionState, CurrentScope, null);
        }

        #endregion

        #region IRegistry

        public Factory GetOrAddFactory(Request request, IfUnresolved ifUnresolved)
        {
            var factory = GetFactoryOrDefault(request.ServiceType, request.ServiceKey);
            if (factory == null && request.ServiceType.IsGenericType && !request.ServiceType.IsGenericTypeDefinition)
            {
                var wrapper = GetGenericWrapperOrDefault(request.ServiceType.GetGenericTypeDefinition());
                if (wrapper != null)
                    factory = wrapper;
            }
            if (factory == null)
            {
                var cacheKey = Tuple.Create(request.ServiceType, NormalizeKey(request.ServiceKey));
                lock (_sync)
                    _ruleFactories.TryGetValue(cacheKey, out factory);
                if (factory == null)
                {
                    foreach (var rule in ResolutionRules.Value.ForUnregisteredService)
                    {
                        factory = rule(request, this);
                        if (factory != null)
                            break;
                    }
                    // Factories from the rules are kept aside, so they never count as registrations.
                    if (factory != null)
                        lock (_sync)
                            _ruleFactories[cacheKey] = factory;
                }
            }
            if (factory == null && ifUnresolved == IfUnresolved.Throw)
                throw new ContainerException("Unable to resolve " + request + ": it is not registered.");
            return factory;
        }

        public Factory GetFactoryOrDefault(Type serviceType, object serviceKey)
        {
            var key = NormalizeKey(serviceKey);
            lock (_sync)
            {
                if (_registry.TryGetValue(FactoryType.Service, out var byType) && byType.TryGetValue(serviceType, out var list))
                {
                    if (serviceKey != null)
                        return list.FirstOrDefault(kv => Equals(kv.Key, key))?.Value;
                    var defaults = list.Where(kv => kv.Key is DefaultKey).ToArray();
                    if (defaults.Length > 1)
                        throw new ContainerException("Expecting single default registration of " + serviceType + " but found many: "
                            + string.Join(", ", defaults.Select(kv => kv.Key.ToString())) + ".");
                    return defaults.FirstOrDefault()?.Value;
                }
            }
            return null;
        }

        public Factory GetGenericWrapperOrDefault(Type openGenericServiceType)
        {
            if (openGenericServiceType == typeof(Many<>))
                return new ExpressionFactory((request, registry) =>
                {
                    var itemType = request.ServiceType.GetGenericArguments()[0];
                    var resolveAll = typeof(Resolver).GetMethod(nameof(Resolver.ResolveAll), BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(itemType);
                    var items = Expression.Call(resolveAll, Expression.Constant(registry, typeof(IRegistry)), Expression.Constant(request.ServiceKey, typeof(object)));
                    return Expression.New(request.ServiceType.GetConstructors()[0], items);
                }, null, new GenericWrapperSetup());
            lock (_sync)
            {
                if (_registry.TryGetValue(FactoryType.GenericWrapper, out var byType) && byType.TryGetValue(openGenericServiceType, out var list))
                    return list.FirstOrDefault()?.Value;
            }
            return null;
        }

        public Expression GetDecoratorExpressionOrDefault(Request request)
        {
            // Decorators are not used by this part: none are registered, so the service expression stays as it is.
            return null;
        }

        public IEnumerable<KV<object, Factory>> GetAllFactories(Type serviceType)
        {
            lock (_sync)
            {
                if (_registry.TryGetValue(FactoryType.Service, out var byType) && byType.TryGetValue(serviceType, out var list))
                    return list.ToArray();
            }
            return new KV<object, Factory>[0];
        }

        public Type GetWrappedServiceTypeOrSelf(Type serviceType)
        {
            if (serviceType.IsGenericType && serviceType.GetGenericTypeDefinition() == typeof(Many<>))
                return serviceType.GetGenericArguments()[0];
            return serviceType;
        }

        #endregion

        private void ThrowIfDisposed()
        {
            if (_disposed)
                throw new ContainerException("The container is disposed.");
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            CurrentScope.Dispose();
            SingletonScope.Dispose();
            lock (_sync)
            {
                _registry.Clear();
                ClearCaches();
            }
        }

        private sealed class GenericWrapperSetup : FactorySetup
        {
            public override FactoryType FactoryType => FactoryType.GenericWrapper;
        }
    }

    public static class Registrator
    {
        /// <summary>Types that RegisterAll registers an implementation under by default.</summary>
        public static bool RegisterAllDefaultTypes(Type type)
        {
            return type != typeof(object) && type != typeof(IDisposable) && type != typeof(ValueType)
                && !type.IsPrimitive && (type.IsPublic || type.IsNestedPublic);
        }

        public static void Register(this IRegistrator registrator, Type serviceType, Type implementationType,
            IReuse reuse = null, GetConstructor withConstructor = null, FactorySetup setup = null,
            object named = null, IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.ThrowIfDuplicateKey)
        {
            registrator.Register(new ReflectionFactory(implementationType, reuse, withConstructor, setup), serviceType, named, ifAlreadyRegistered);
        }

        public static void Register(this IRegistrator registrator, Type implementationType,
            IReuse reuse = null, GetConstructor withConstructor = null, FactorySetup setup = null,
            object named = null, IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.ThrowIfDuplicateKey)
        {
            registrator.Register(new ReflectionFactory(implementationType, reuse, withConstructor, setup), implementationType, named, ifAlreadyRegistered);
        }

        public static void Register<TImplementation>(this IRegistrator registrator,
            IReuse reuse = null, GetConstructor withConstructor = null, FactorySetup setup = null,
            object named = null, IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.ThrowIfDuplicateKey)
        {
            registrator.Register(typeof(TImplementation), reuse, withConstructor, setup, named, ifAlreadyRegistered);
        }

        /// <summary>Registers one factory of the implementation under every type it implements that types accepts.</summary>
        public static void RegisterAll(this IRegistrator registrator, Type implementationType,
            IReuse reuse = null, GetConstructor withConstructor = null, FactorySetup setup = null,
            Func<Type, bool> types = null, object named = null,
            IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.ThrowIfDuplicateKey)
        {
            var factory = new ReflectionFactory(implementationType, reuse, withConstructor, setup);
            var serviceTypes = implementationType.GetImplementedTypes(TypeTools.IncludeItself.AsFirst)
                .Where(types ?? RegisterAllDefaultTypes).ToArray();
            if (serviceTypes.Length == 0)
                throw new ContainerException("No service types to register " + implementationType + " with.");
            foreach (var serviceType in serviceTypes)
                registrator.Register(factory, serviceType, named, ifAlreadyRegistered);
        }

        public static void RegisterDelegate<TService>(this IRegistrator registrator, Func<IResolver, TService> lambda,
            IReuse reuse = null, FactorySetup setup = null, object named = null,
            IfAlreadyRegistered ifAlreadyRegistered = IfAlreadyRegistered.ThrowIfDuplicateKey)
        {
            if (lambda == null) throw new ArgumentNullException(nameof(lambda));
            registrator.Register(new DelegateFactory(r => lambda(r), reuse, setup), typeof(TService), named, ifAlreadyRegistered);
        }

        public static bool IsRegistered(this IRegistrator registrator, Type serviceType, object named = null)
            => registrator.IsRegistered(serviceType, named, FactoryType.Service, null);

        public static void Unregister(this IRegistrator registrator, Type serviceType, object named = null, FactoryType factoryType = FactoryType.Service)
            => registrator.Unregister(serviceType, named, factoryType, null);

        public static void Unregister<TService>(this IRegistrator registrator, object named = null, FactoryType factoryType = FactoryType.Service)
            => registrator.Unregister(typeof(TService), named, factoryType, null);
    }

    public static class Resolver
    {
        public static object Resolve(this IResolver resolver, Type serviceType, IfUnresolved ifUnresolved = IfUnresolved.Throw)
            => resolver.ResolveDefault(serviceType, ifUnresolved);

        public static object Resolve(this IResolver resolver, Type serviceType, object serviceKey, IfUnresolved ifUnresolved)
            => serviceKey == null ? resolver.ResolveDefault(serviceType, ifUnresolved) : resolver.ResolveKeyed(serviceType, serviceKey, ifUnresolved);

        public static TService Resolve<TService>(this IResolver resolver, IfUnresolved ifUnresolved = IfUnresolved.Throw)
            => (TService)resolver.ResolveDefault(typeof(TService), ifUnresolved);

        public static TService Resolve<TService>(this IResolver resolver, object serviceKey, IfUnresolved ifUnresolved)
            => (TService)resolver.Resolve(typeof(TService), serviceKey, ifUnresolved);

        /// <summary>
        /// Sets the writable public properties and fields of instance that resolve to a service;
        /// getServiceName gives the key of a member, or null for the default one.
        /// </summary>
        public static void ResolvePropertiesAndFields(this IResolver resolver, object instance, Func<MemberInfo, string> getServiceName = null)
        {
            if (instance == null) throw new ArgumentNullException(nameof(instance));
            var type = instance.GetType();
            foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!property.CanWrite || property.GetIndexParameters().Length != 0 || property.PropertyType.IsValueType || property.PropertyType == typeof(string))
                    continue;
                var value = resolver.Resolve(property.PropertyType, getServiceName?.Invoke(property), IfUnresolved.ReturnNull);
                if (value != null)
                    property.SetValue(instance, value, null);
            }
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.IsInitOnly || field.FieldType.IsValueType || field.FieldType == typeof(string))
                    continue;
                var value = resolver.Resolve(field.FieldType, getServiceName?.Invoke(field), IfUnresolved.ReturnNull);
                if (value != null)
                    field.SetValue(instance, value);
            }
        }

        /// <summary>A constructor parameter: a parameter with a default value takes it when nothing is registered.</summary>
        internal static object ResolveDependency(IResolver resolver, Type serviceType, bool optional, object defaultValue)
        {
            var value = resolver.ResolveDefault(serviceType, optional ? IfUnresolved.ReturnNull : IfUnresolved.Throw);
            return value ?? defaultValue;
        }

        /// <summary>Every registered service of the type, in registration order; with a key, only those of that key.</summary>
        internal static IEnumerable<TService> ResolveAll<TService>(IRegistry registry, object serviceKey)
        {
            foreach (var kv in registry.GetAllFactories(typeof(TService)))
            {
                if (serviceKey != null && !Equals(kv.Key, serviceKey))
                    continue;
                yield return (TService)registry.ResolveKeyed(typeof(TService), kv.Key, IfUnresolved.ReturnNull);
            }
        }
    }

    public static class TypeTools
    {
        public enum IncludeItself { No, AsFirst }

        /// <summary>The base types (without object) and interfaces of the type, the type itself first if asked.</summary>
        public static Type[] GetImplementedTypes(this Type type, IncludeItself includeItself = IncludeItself.No)
        {
            var result = new List<Type>();
            if (includeItself == IncludeItself.AsFirst)
                result.Add(type);
            for (var baseType = type.BaseType; baseType != null && baseType != typeof(object); baseType = baseType.BaseType)
                result.Add(baseType);
            result.AddRange(type.GetInterfaces());
            return result.ToArray();
        }
    }

    public static class Throw
    {
        public static T ThrowIfNull<T>(T arg, string message = null) where T : class
        {
            if (arg == null)
                throw new ArgumentNullException(message ?? typeof(T).Name);
            return arg;
        }

        public static T ThrowIf<T>(this T arg, bool throwCondition, string message = null)
        {
            if (throwCondition)
                throw new ArgumentException(message ?? ("Invalid argument " + arg + "."));
            return arg;
        }
    }
}
