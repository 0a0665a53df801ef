/*
 * Stand-in for the QuestionEngine server, which can't be had here: builds the web application that
 * serves the IQuestionEngine contract with SoapCore at /QuestionEngineService/QuestionEngineService.svc
 * (SOAP 1.1, DataContractSerializer: what the app's BasicHttpBinding client speaks), on the URLs of
 * --urls (default http://127.0.0.1:5080) with its databases in the folder of --data (default
 * question-engine-data under the current directory).
 */
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SoapCore;

namespace QuestionEngineService
{
    public static class QuestionEngineHost
    {
        public const string ServicePath = "/QuestionEngineService/QuestionEngineService.svc";

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls("http://127.0.0.1:5080");
            }
            builder.Logging.SetMinimumLevel(LogLevel.Warning);

            var dataFolder = Path.GetFullPath(builder.Configuration["data"] ?? "question-engine-data");
            builder.Services.AddSoapCore();
            builder.Services.AddSingleton(new Databases(dataFolder));
            builder.Services.AddSingleton<IQuestionEngine, QuestionEngine>();

            var app = builder.Build();
            ((IApplicationBuilder)app).UseSoapEndpoint<IQuestionEngine>(options =>
            {
                options.Path = ServicePath;
                options.EncoderOptions = new[] { new SoapEncoderOptions() };
                options.SoapSerializer = SoapSerializer.DataContractSerializer;
            });
            return app;
        }

        /// <summary>
        /// Serves on url with the databases in dataFolder until the result is disposed.
        /// </summary>
        public static IDisposable Start(string url, string dataFolder)
        {
            var app = Build(new[] { "--urls", url, "--data", dataFolder });
            app.StartAsync().GetAwaiter().GetResult();
            return new Running(app);
        }

        private class Running : IDisposable
        {
            private readonly WebApplication _app;

            public Running(WebApplication app)
            {
                _app = app;
            }

            public void Dispose()
            {
                _app.StopAsync().GetAwaiter().GetResult();
                _app.DisposeAsync().AsTask().GetAwaiter().GetResult();
            }
        }
    }
}
