// Stand-in for Ninject and Ninject.Web.Common (not served here): a kernel that builds a requested type through its
// public constructor, resolving each parameter from its bindings, and the bootstrapper that hands it to MVC.
namespace Ninject
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public interface IContext
    {
    }

    public interface IKernel : IServiceProvider, IDisposable
    {
        BindingToSyntax<T> Bind<T>();

        IEnumerable<object> GetAll(Type service);
    }

    public class BindingToSyntax<T>
    {
        readonly Dictionary<Type, Func<object>> bindings;
        readonly StandardKernel kernel;

        public BindingToSyntax(Dictionary<Type, Func<object>> bindings, StandardKernel kernel)
        {
            this.bindings = bindings;
            this.kernel = kernel;
        }

        public void To<TImplementation>() where TImplementation : T
        {
            bindings[typeof(T)] = () => kernel.Build(typeof(TImplementation));
        }

        public void ToMethod(Func<IContext, T> method)
        {
            bindings[typeof(T)] = () => method(kernel);
        }
    }

    public class StandardKernel : IKernel, IContext
    {
        readonly Dictionary<Type, Func<object>> bindings = new Dictionary<Type, Func<object>>();

        public BindingToSyntax<T> Bind<T>()
        {
            return new BindingToSyntax<T>(bindings, this);
        }

        // a bound type, else a concrete class whose constructor parameters can all be resolved, else null
        public object GetService(Type service)
        {
            Func<object> binding;
            if (bindings.TryGetValue(service, out binding))
            {
                return binding();
            }
            return service.IsAbstract || service.IsInterface ? null : Build(service);
        }

        public IEnumerable<object> GetAll(Type service)
        {
            return bindings.ContainsKey(service) ? new[] { GetService(service) } : new object[0];
        }

        internal object Build(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            var arguments = constructor?.GetParameters().Select(p => GetService(p.ParameterType)).ToArray();
            return arguments == null || arguments.Contains(null) ? null : constructor.Invoke(arguments);
        }

        public void Dispose()
        {
            bindings.Clear();
        }
    }
}

namespace Ninject.Web.Common
{
    using System;
    using System.Web;
    using System.Web.Mvc;

    public class Bootstrapper
    {
        static IKernel kernel;

        public IKernel Kernel
        {
            get { return kernel; }
        }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernel = createKernelCallback();
            DependencyResolver.SetResolver(kernel.GetService, kernel.GetAll);
        }

        public void ShutDown()
        {
            kernel.Dispose();
            kernel = null;
        }
    }

    // starts the http modules bound in the kernel for each application instance
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            foreach (IHttpModule module in new Bootstrapper().Kernel.GetAll(typeof(IHttpModule)))
            {
                module.Init(application);
            }
        }

        public void Dispose()
        {
        }
    }

    // the real ones dispose request-scoped objects and inject the kernel into the application: nothing here has either
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
        }

        public void Dispose()
        {
        }
    }

    public class HttpApplicationInitializationHttpModule : OnePerRequestHttpModule
    {
    }
}
