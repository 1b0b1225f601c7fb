// Stand-in for the Windows Installer automation interop (the COM type library "WindowsInstaller",
// msi.dll), which can't be referenced in this build. It declares only the members that
// MainWindow.GetNotifications calls; on Windows the object comes from the ProgID
// "WindowsInstaller.Installer".
namespace WindowsInstaller
{
    public interface Installer
    {
        StringList get_ComponentClients(string Component);

        string get_ProductInfo(string Product, string Attribute);
    }

    public interface StringList
    {
        string this[int Index] { get; }
    }
}
