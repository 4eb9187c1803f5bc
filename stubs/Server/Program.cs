// Starts the stand-in of the Zenriria back-end: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
namespace Zenriria.Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            ServerApp.Create(args).Run();
        }
    }
}
