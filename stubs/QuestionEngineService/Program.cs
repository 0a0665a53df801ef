/*
 * Stand-in for the QuestionEngine server, which can't be had here: a small SOAP service with the
 * operations the app calls, doing their work on SQLite databases seeded from seed/.
 * Run: dotnet run --project stubs/QuestionEngineService -- --urls http://127.0.0.1:5080 [--data DIR]
 * and point the app at it with QUESTION_ENGINE_ADDRESS=http://127.0.0.1:5080/QuestionEngineService/QuestionEngineService.svc
 */
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;

namespace QuestionEngineService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var app = QuestionEngineHost.Build(args);
            app.Start();
            foreach (var url in app.Urls)
            {
                Console.WriteLine("QuestionEngine stand-in: " + url + QuestionEngineHost.ServicePath);
            }
            app.WaitForShutdown();
        }
    }
}
