// ゲームの起動: dotnet run --project play [DATA]。一行に一つのコマンドを読み、そのたびに画面を出す
using System;

var host = new Host(args.Length > 0 ? args[0] : "src/SelvaDor_-_Coffee_Break/SelvaDor_-_Coffee_Break");
Console.Write(host.Screen());
for (string line; (line = Console.ReadLine()) != null;)
    Console.Write(host.Command(line));
