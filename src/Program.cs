/*
 * Configures and starts the provider web app. It sets up MVC, in-memory session, a SQLite Identity
 * store that requires unique e-mails, and AutoMapper with the medical-fact profile. It registers
 * the API client and the mail service, creates the database if it is missing, and then builds the
 * request pipeline.
 */
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using OHMS.Provider.AutoMapper;
using OHMS.Provider.Helpers;
using OHMS.Provider.Interface;
using OHMS.Provider.Models;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllersWithViews();
builder.Services.AddDistributedMemoryCache();
builder.Services.AddSession();
builder.Services.AddDbContext<ApplicationDbContext>(options =>
    options.UseSqlite(builder.Configuration.GetConnectionString("DefaultConnection")));
// Unique e-mails let the forgot-password and forgot-user-name lookups by address find at most one
// user.
builder.Services.AddIdentity<IdentityUser, IdentityRole>(options => options.User.RequireUniqueEmail = true)
    .AddEntityFrameworkStores<ApplicationDbContext>()
    .AddDefaultTokenProviders();
builder.Services.ConfigureApplicationCookie(options => options.LoginPath = "/Account/Login");
builder.Services.AddAutoMapper(cfg => cfg.AddProfile<MedicalFactProfile>());
builder.Services.AddSingleton<IHttpClient, ApiHttpClient>();
builder.Services.AddScoped<ApiMethods>();
builder.Services.AddTransient<IEmailService, SendMail>();

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    // Creates the schema only when the database does not exist; later model changes are not
    // applied.
    scope.ServiceProvider.GetRequiredService<ApplicationDbContext>().Database.EnsureCreated();
}

app.UseExceptionHandler("/Home/Error");
// Serves files from node_modules under the /lib path.
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(app.Environment.ContentRootPath, "node_modules")),
    RequestPath = "/lib"
});
app.UseRouting();
app.UseAuthentication();
app.UseAuthorization();
// Session must be in the pipeline before the controllers that read it, such as
// RecertificationController.
app.UseSession();
app.MapControllerRoute("default", "{controller=Home}/{action=Index}/{id?}");

app.Run();
