// Stand-in of the content service that the v2 core's Shared.CS client calls, which can't be had: the venue search over
// GraphQL (POST /graph, root field venues), and over REST under /sgg/v2/api/ the venue suggestions for an event's
// category, the event categories (with their title suggestions, in the asked language) and the cover pictures. It
// answers from the small data files Data/venues.json, Data/content-categories.json and Data/covers.json. The caller
// sends X-App-Key (the brand's content-service public key); errors come back as 400/401 with { key }.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Zenriria.Server
{
    public class VenueData
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public string Country { get; set; }
        public List<string> Categories { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }
        public string Description { get; set; }
        public string OpeningHours { get; set; }
        public List<string> Images { get; set; }
    }

    public class ContentCategoryData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string FontHex { get; set; }
        public Dictionary<string, string> Label { get; set; }
        public Dictionary<string, List<string>> Titles { get; set; }
    }

    public class CoverData
    {
        public string Key { get; set; }
        public string Category { get; set; }
        public bool Mask { get; set; }
    }

    public static class ContentService
    {
        private static readonly string[] AppKeys = { "planner.example", "apps.scheduler.example" };

        public static void Map(WebApplication app)
        {
            var venues = Load<VenueData>("venues.json");
            var categories = Load<ContentCategoryData>("content-categories.json");
            app.MapGet("/sgg/v2/images/{kind}/{size}/{name}", () => Results.Bytes(ServerApp.Placeholder, "image/png"));

            // GraphQL: the root field and its arguments (given as variables) choose the answer; only venues is known
            app.MapPost("/graph", async (HttpContext http) =>
            {
                if (!AppKeys.Contains(http.Request.Headers["X-App-Key"].ToString()))
                {
                    return Results.Json(new { key = "Access_denied" }, statusCode: 401);
                }
                JsonElement request;
                try
                {
                    request = await http.Request.ReadFromJsonAsync<JsonElement>();
                }
                catch (JsonException)
                {
                    return Results.Json(new { errors = new[] { new { message = "Invalid request" } } });
                }
                var query = request.TryGetProperty("query", out var q) ? q.GetString() ?? "" : "";
                // Only the first field name after an opening brace is read, and the selection set
                // and any further root fields are ignored. Every venue member that View builds
                // comes back, unlike a GraphQL server, which answers only the fields the query
                // selects.
                var field = Regex.Match(query, @"\{\s*(\w+)").Groups[1].Value;
                var variables = request.TryGetProperty("variables", out var v) && v.ValueKind == JsonValueKind.Object ? v : default(JsonElement);
                if (field != "venues")
                {
                    return Results.Json(new { errors = new[] { new { message = "Unknown field " + field } } });
                }
                var term = Text(variables, "term");
                var words = term.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var found = venues.Where(venue => words.Length > 0 && words.All(w => (venue.Name + " " + venue.Address).Contains(w, StringComparison.OrdinalIgnoreCase)));
                var near = Near(Number(variables, "lat"), Number(variables, "lng"), Text(variables, "country"));
                return Results.Json(new { data = new { venues = near(found).Take(10).Select(venue => View(http, venue)) } });
            });

            // the venues for the event's category, near the user (in his country) first
            Api(app, "venues/suggestions", http =>
            {
                var category = http.Request.Query["category"].ToString();
                var near = Near(Number(http, "lat"), Number(http, "lng"), http.Request.Query["country"].ToString());
                var matching = venues.Where(venue => venue.Categories.Contains(category)).ToList();
                return near(matching.Count > 0 ? matching : venues).Take(5).Select(venue => View(http, venue));
            });

            Api(app, "categories", http =>
            {
                var language = http.Request.Query["language"].ToString();
                return categories.Select(c => new
                {
                    c.Id,
                    c.Name,
                    Label = c.Label.GetValueOrDefault(language) ?? c.Label["en"],
                    c.FontHex,
                    Subcategories = (c.Titles.GetValueOrDefault(language) ?? c.Titles["en"]).Select(title => new { Label = title }),
                });
            });

            // the category's own covers first, then the general ones
            Api(app, "covers", http =>
            {
                var category = http.Request.Query["category"].ToString();
                return Covers.Where(c => c.Category == category).Concat(Covers.Where(c => c.Category == null)).Select(c => Cover(http, c));
            });
        }

        public static readonly List<CoverData> Covers = Load<CoverData>("covers.json");

        public static object Cover(HttpContext http, CoverData cover)
        {
            return new { cover.Key, cover.Mask, Preview = new { Medium = Base(http) + "/sgg/v2/images/covers/medium/" + cover.Key + ".jpg" } };
        }

        private static void Api(WebApplication app, string path, Func<HttpContext, object> handler)
        {
            app.MapGet("/sgg/v2/api/" + path, (HttpContext http) =>
                AppKeys.Contains(http.Request.Headers["X-App-Key"].ToString()) ? Results.Json(handler(http)) : Results.Json(new { key = "Access_denied" }, statusCode: 401));
        }

        private static string Base(HttpContext http)
        {
            return http.Request.Scheme + "://" + http.Request.Host;
        }

        private static object View(HttpContext http, VenueData venue)
        {
            return new
            {
                venue.Name,
                venue.Address,
                venue.Description,
                venue.OpeningHours,
                Geocode = new { venue.Lat, venue.Lng },
                Images = venue.Images.Select(image => new { TemplateUrl = Base(http) + "/sgg/v2/images/venues/{size}/" + image + ".jpg" }),
            };
        }

        // the order of venues for a position (none: 0,0 or missing) and a country: the country's first, then the nearest
        private static Func<IEnumerable<VenueData>, IEnumerable<VenueData>> Near(double lat, double lng, string country)
        {
            var known = lat != 0 || lng != 0;
            return found => found.OrderBy(venue => string.IsNullOrEmpty(country) || string.Equals(venue.Country, country, StringComparison.OrdinalIgnoreCase) ? 0 : 1)
                .ThenBy(venue => known ? Math.Pow(venue.Lat - lat, 2) + Math.Pow((venue.Lng - lng) * Math.Cos(lat * Math.PI / 180), 2) : 0);
        }

        private static string Text(JsonElement variables, string name)
        {
            return variables.ValueKind == JsonValueKind.Object && variables.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : "";
        }

        private static double Number(JsonElement variables, string name)
        {
            return variables.ValueKind == JsonValueKind.Object && variables.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.Number ? value.GetDouble() : 0;
        }

        private static double Number(HttpContext http, string name)
        {
            return double.TryParse(http.Request.Query[name].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }

        private static List<T> Load<T>(string name)
        {
            var json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", name));
            return JsonSerializer.Deserialize<List<T>>(json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        }
    }
}
