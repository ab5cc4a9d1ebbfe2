/*
 * Stand-in for the remote HTTP gateway that the library's services call. It keeps everything in
 * memory, so its data lives as long as the process. Start it with
 *   dotnet run --project stubs/Gateway -- --urls http://127.0.0.1:5080
 * and build the services with http://127.0.0.1:5080/.
 */
using Gateway;

GatewayHost.Create(args).Run();
