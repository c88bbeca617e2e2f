/*
 * Registers CORS policies and SignalR with the MessagePack protocol in addition to JSON. It then
 * builds the pipeline in this order: the CORS policy "any", static files, routing, and the ChatHub
 * endpoint at /chat, so browser clients reach the hub under the origin rule below.
 */
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;


namespace ChatSample
{
    public class Startup
    {
        // This method gets called by the runtime. Use this method to add services to the container.
        public void ConfigureServices(IServiceCollection services)
        {
            services.AddCors(options =>
            {
                options.AddPolicy("any",
                                  builder =>
                                  {
                                      builder.SetIsOriginAllowed(origin => Uri.TryCreate(origin, UriKind.Absolute, out var uri) && uri.Scheme == Uri.UriSchemeHttp && uri.Port == 9763).
                                          AllowAnyMethod().
                                          AllowAnyHeader().
                                          AllowCredentials();
                                  });

                options.AddPolicy("all",
                    builder =>
                    {
                        builder.WithOrigins("*")
                            .AllowAnyMethod()
                            .AllowAnyHeader();
                    });
            });

            services.AddSignalR().AddMessagePackProtocol();
        }

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            // The detailed exception page is shown only in the Development environment.
            if (env.IsDevelopment())
            { app.UseDeveloperExceptionPage(); }

            app.UseCors("any");
            
            // Serves default documents and static files from the web root, ahead of routing to the
            // hub.
            app.UseFileServer();

            app.UseRouting();

            app.UseEndpoints(endpoints =>
            {
                endpoints.MapHub<Hubs.ChatHub>("/chat"); 
            });



        }
    }
}
