// A stand-in for the tracking API server, written from the app's calls (see shared api.md):
// an in-memory store, loaded from seed.json, answers each call the pages make.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace GarvaVia.Api
{
    public static class ApiServer
    {
        public class LoginValid
        {
            public string Email { get; set; }
            public string Password { get; set; }
        }

        public class NewRequest
        {
            public string center_Name { get; set; }
            public string Requested_Service_Name { get; set; }
            public int Requested_Service_ID { get; set; }
            public string ClientName { get; set; }
        }

        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// The API with a fresh copy of the seed, listening where --urls says.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
            // The JSON field names are the models' own.
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            var app = builder.Build();
            var store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            var api = app.MapGroup("/api");

            IResult Locked(Func<IResult> reply)
            {
                lock (store)
                    return reply();
            }

            string CenterName(Request r) => store.Centers.FirstOrDefault(c => c.Id == r.centerId)?.center_Name;

            object ClientRequest(Request r) => new
            {
                r.Id,
                r.Request_Number,
                center_Name = CenterName(r),
                r.Requested_Service_Name,
                r.Requested_Service_ID,
                r.Request_Create_Date,
                r.Request_Current_Status,
                r.ClientName,
            };

            object States(Request r) => store.Statuses.Where(s => s.Client_Request == r?.Id)
                .Select(s => new { s.Service_Status, s.Status_Details, s.Create_Date }).ToList();

            Center CenterOf(string userName) => store.Centers.FirstOrDefault(c => c.Center_email == userName);

            int NextId(IEnumerable<int> ids) => ids.DefaultIfEmpty().Max() + 1;

            // Public: links, services list, accounts.
            api.MapGet("usr/GetMylists", () => Locked(() => Results.Ok(new { myLinks = store.Links, KhadmatList = store.Khadmat })));

            api.MapPost("Logs", (LoginValid login, HttpContext context) => Locked(() =>
            {
                var account = store.Accounts.FirstOrDefault(a => a.Email == login.Email && a.Password == login.Password);
                // The app reads the role from the reason phrase of the status line.
                context.Features.Get<IHttpResponseFeature>().ReasonPhrase = account?.Role ?? "false";
                return Results.Ok();
            }));

            api.MapPost("usr/PostUsr", (Account account) => Locked(() =>
            {
                if (store.Accounts.Any(a => a.Email == account.Email))
                    return Results.StatusCode(StatusCodes.Status403Forbidden);
                account.Role = "CenterUsers";
                store.Accounts.Add(account);
                return Results.Ok();
            }));

            api.MapPost("usr/SendPass", (LoginValid login) => Locked(() =>
            {
                var account = store.Accounts.FirstOrDefault(a => a.Email == login.Email);
                if (account == null)
                    return Results.NotFound();
                // A mail server is not rebuilt: the mail it would send is printed.
                Console.WriteLine("mail to " + account.Email + ": your password is " + account.Password);
                return Results.Ok();
            }));

            // Requests and their statuses.
            api.MapGet("Request_Status1/GetRequest_StatusByreqNum/{num}", (string num) =>
                Locked(() => Results.Ok(States(store.Requests.FirstOrDefault(r => r.Request_Number == num)))));

            api.MapGet("usr/Getusr/{num}", (string num) => Locked(() =>
            {
                var request = store.Requests.FirstOrDefault(r => r.Request_Number == num);
                return request == null ? Results.NotFound() : Results.Ok(ClientRequest(request));
            }));

            api.MapGet("Request_Status1/GetRequest_Num/{num}", (string num) =>
                Locked(() => Results.Ok(store.Requests.FirstOrDefault(r => r.Request_Number == num)?.Id ?? 0)));

            api.MapGet("Request_Status1/{id:int}", (int id) =>
                Locked(() => Results.Ok(States(store.Requests.FirstOrDefault(r => r.Id == id)))));

            api.MapGet("ClintRequests1/{id:int}", (int id) => Locked(() =>
            {
                var request = store.Requests.FirstOrDefault(r => r.Id == id);
                return request == null ? Results.NotFound() : Results.Ok(ClientRequest(request));
            }));

            api.MapGet("ClintRequests1/getmyClintReques/{userName}", (string userName) => Locked(() =>
                Results.Ok(store.Requests.Where(r => r.ClientName == userName).Select(r => new
                {
                    r.Request_Number,
                    center_Name = CenterName(r),
                    r.Id,
                }).ToList())));

            api.MapGet("CenterReq/getmyCenterReq/{userName}", (string userName) => Locked(() =>
            {
                var center = CenterOf(userName);
                if (center == null)
                    return Results.NotFound();
                var rows = store.Requests.Where(r => r.centerId == center.Id).Select(r => new
                {
                    r.Id,
                    r.Request_Number,
                    UserName = r.ClientName,
                    CenterName = center.center_Name,
                    Requested_Service = r.Requested_Service_ID,
                    r.Request_Current_Status,
                    centId = center.Id,
                }).ToList();
                // A center with no request still gets its name and id, in a row with Id 0.
                if (rows.Count == 0)
                    rows.Add(new { Id = 0, Request_Number = (string)null, UserName = (string)null, CenterName = center.center_Name, Requested_Service = 0, Request_Current_Status = (string)null, centId = center.Id });
                return Results.Ok(rows);
            }));

            api.MapPost("CenterReq/postmyCenterReq", (RequestStatus status) => Locked(() =>
            {
                var request = store.Requests.FirstOrDefault(r => r.Id == status.Client_Request);
                if (request == null)
                    return Results.NotFound();
                store.Statuses.Add(status);
                request.Request_Current_Status = status.Service_Status;
                return Results.Ok();
            }));

            // Categories and centers.
            api.MapGet("Categories", () => Locked(() => Results.Ok(store.Categories)));

            api.MapPost("Categories", (Category category) => Locked(() =>
            {
                if (store.Categories.Any(c => c.Category1 == category.Category1))
                    return Results.StatusCode(StatusCodes.Status403Forbidden);
                category.Id = NextId(store.Categories.Select(c => c.Id));
                store.Categories.Add(category);
                return Results.Ok();
            }));

            api.MapPost("Centers/PostCenter", (Center center) => Locked(() =>
            {
                if (store.Centers.Any(c => c.Center_email == center.Center_email))
                    return Results.StatusCode(StatusCodes.Status403Forbidden);
                center.Id = NextId(store.Centers.Select(c => c.Id));
                store.Centers.Add(center);
                return Results.Ok();
            }));

            api.MapGet("Centers/GetCategoryCenters/{catId:int}", (int catId) => Locked(() =>
                Results.Ok(store.Centers.Where(c => c.Center_Category == catId).Select(c => new
                {
                    c.Id,
                    c.center_Name,
                    c.Center_Address,
                    c.Center_Mobile,
                    c.Status,
                    c.Payment,
                }).ToList())));

            api.MapGet("Centers/getAdmin_CenterDetails/{id:int}", (int id) => Locked(() =>
            {
                var center = store.Centers.FirstOrDefault(c => c.Id == id);
                if (center == null)
                    return Results.NotFound();
                var requests = store.Requests.Where(r => r.centerId == id).ToList();
                var users = requests.Select(r => r.ClientName).Prepend(center.Center_email).Distinct()
                    .Select(name => new { ClientName = name, type = store.Accounts.FirstOrDefault(a => a.Email == name)?.Role })
                    .Where(user => user.type != null).ToList();
                return Results.Ok(new
                {
                    Cilent_Users_list = users,
                    myCenterDetails = new
                    {
                        center.Id,
                        center.center_Name,
                        center.Center_Address,
                        center.Center_Mobile,
                        center.Payment,
                        center.Responsible_Person,
                        center.Center_Category,
                        center.Notes,
                        center.Status,
                        center.Create_Date,
                        Total_Requests = requests.Count,
                        center.Total_Paid,
                        center.Remain,
                    },
                });
            }));

            // A center's services and new requests.
            api.MapPost("Services", (Service service) => Locked(() =>
            {
                if (string.IsNullOrEmpty(service.Service_Name) || !store.Centers.Any(c => c.Id == service.centerId))
                    return Results.StatusCode(StatusCodes.Status406NotAcceptable);
                service.Id = NextId(store.Services.Select(s => s.Id));
                store.Services.Add(service);
                return Results.Ok();
            }));

            api.MapGet("Services/GetmyServices/{userName}", (string userName) => Locked(() =>
                Results.Ok(store.Services.Where(s => s.centerId == CenterOf(userName)?.Id)
                    .Select(s => new { id = s.Id, service = s.Service_Name }).ToList())));

            api.MapPost("Services/Postrequest", (NewRequest added) => Locked(() =>
            {
                // The app sends the center's account in center_Name.
                var center = CenterOf(added.center_Name);
                if (center == null)
                    return Results.NotFound();
                var number = store.Requests.Select(r => int.TryParse(r.Request_Number, out var n) ? n : 0).DefaultIfEmpty(1000).Max() + 1;
                store.Requests.Add(new Request
                {
                    Id = NextId(store.Requests.Select(r => r.Id)),
                    Request_Number = number.ToString(),
                    centerId = center.Id,
                    Requested_Service_ID = added.Requested_Service_ID,
                    Requested_Service_Name = added.Requested_Service_Name,
                    ClientName = added.ClientName,
                    Request_Create_Date = DateTime.Today,
                    Request_Current_Status = "New",
                });
                return Results.Ok();
            }));

            return app;
        }
    }
}
