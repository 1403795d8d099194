using Obmelia.Ui.Serviceinterface;

namespace Obmelia.Ui.Service
{
    /// <summary>
    /// Hält den beim Programmstart gesetzten ServiceLocator, über den die Dialoge geholt werden.
    /// </summary>
    public static class ServiceProvider
    {
        public static IServiceLocator Instance { get; set; }
    }
}
