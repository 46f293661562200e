// Tient lieu du serveur de l'API Malice et de monenfant.fr, que ce projet ne peut pas avoir :
// lance le serveur de remplacement (adresse en premier argument, http://127.0.0.1:5080 par défaut).
MaliceApi.MaliceApiServer.Create(args.Length > 0 ? args[0] : "http://127.0.0.1:5080").Run();
