// Stand-in (replacement) of the product's web API, written from the callers in src/: the dashboard's
// "API_demo/*.php" endpoints (JSON read by JsonUtility) and the planner's "webservice2/" endpoints (XML read
// into ApisXML.Response). Start: dotnet run --project stubs/ApiServer -- --urls http://127.0.0.1:5080
// StreamingAssets/selvito.txt must then hold "http://127.0.0.1:5080/".
//
// Seed users (seed.json, loaded fresh by every ApiApp.Build):
//   id 1  username "alice"  password "alice123"  e-mail alice@example.com
//   id 2  username "bob"    password "bob123"    e-mail bob@example.com
// Design 102 is shared from alice to bob; design 105 is alice's template; client 13 and design 104 are deleted.
namespace ApiServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            ApiApp.Build(args).Run();
        }
    }
}
