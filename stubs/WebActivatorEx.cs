// Stand-in for WebActivatorEx (not served here): runs the methods that the site's assemblies name,
// before the application starts and when its domain unloads.
[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    using System;
    using System.Linq;
    using System.Web.Compilation;

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PreApplicationStartMethodAttribute : Attribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName)
        {
            Method = () => type.GetMethod(methodName).Invoke(null, null);
        }

        public Action Method { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ApplicationShutdownMethodAttribute : PreApplicationStartMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName)
            : base(type, methodName)
        {
        }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            var attributes = BuildManager.GetReferencedAssemblies().Cast<System.Reflection.Assembly>()
                .SelectMany(a => a.GetCustomAttributes(typeof(PreApplicationStartMethodAttribute), false)).ToList();
            foreach (PreApplicationStartMethodAttribute start in attributes.Where(a => !(a is ApplicationShutdownMethodAttribute)))
            {
                start.Method();
            }
            AppDomain.CurrentDomain.DomainUnload += (sender, e) =>
            {
                foreach (ApplicationShutdownMethodAttribute stop in attributes.OfType<ApplicationShutdownMethodAttribute>())
                {
                    stop.Method();
                }
            };
        }
    }
}
