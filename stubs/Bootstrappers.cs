// Stand-ins for the obfuscator's start-up calls, which have nothing to do here: they return.
namespace DependencyBootstrapper
{
    public static class Bootstrapper
    {
        public static void PQZgChOzDyxCp()
        {
        }
    }
}

namespace ModuleLoader
{
    public static class BootstrapHelper
    {
        public static void kLjw4iIsCLsZtxc4lksN0j()
        {
        }
    }
}
