// Stand-in for the company's backend API: the entry point of the replacement server.
// Usage: dotnet run --project stubs/Backend -- --urls http://127.0.0.1:PORT
namespace Backend
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Server.Run(args);
        }
    }
}
