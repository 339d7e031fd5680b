using System.Windows;

namespace Client
{
    public class AppMain : Application
    {
    }
}
