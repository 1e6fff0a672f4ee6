// Stand-in for the hotel's REST back end: serves on the URL given with --urls.
Servidor.ServidorHotel.Crear(args).Run();
