// Stand-in for the central server (HMIS API), which cannot be had here. Start it with
//   dotnet run --project stubs/HmisServer -- --urls http://127.0.0.1:5080
HmisServer.Server.Build(args).Run();
