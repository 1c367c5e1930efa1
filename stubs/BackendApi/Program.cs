// Stand-in for the portal's back-end web API, which cannot be had here. It serves the routes that
// ApiMethods calls from the seed data it ships (seed.json), keeps every change in memory while it
// runs and computes each answer from that data. It listens on http://127.0.0.1:5180 unless told
// otherwise (--urls); start it alone with: dotnet run --project stubs/BackendApi
using System.Reflection;
using System.Text.Json;
using CYRODOR.OHMS.Domain.DTO;
using CYRODOR.OHMS.Domain.Entities;

namespace BackendApi;

public static class BackendApiHost
{
    public static void Main(string[] args) => Build(args).Run();

    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (builder.Configuration["urls"] == null) builder.WebHost.UseUrls("http://127.0.0.1:5180");
        var app = builder.Build();
        using var seed = typeof(BackendApiHost).Assembly.GetManifestResourceStream("seed.json");
        var db = JsonSerializer.Deserialize<Data>(seed, new JsonSerializerOptions(JsonSerializerDefaults.Web));

        // One request at a time, so that no list is read while another request changes it.
        var gate = new SemaphoreSlim(1);
        app.Use(async (context, next) =>
        {
            await gate.WaitAsync();
            try { await next(); } finally { gate.Release(); }
        });

        app.MapGet("common/States", () => db.States);
        app.MapGet("Application/leavereasons", () => db.LeaveReasons);
        app.MapGet("Application/relations", () => db.Relations);
        app.MapGet("Admin/status", () => db.Statuses);
        app.MapGet("Admin/denial", () => db.DenialReasons);
        app.MapGet("Recertification/statuses", () => db.RecertificationStatuses);

        app.MapGet("Provider/providerleaverequest", (HttpResponse response, string hcpLoginName, string sort, int? page, int? pagesize,
            string filterName, string filterValue, int recordStatus) =>
        {
            var provider = db.ProviderByLogin(hcpLoginName);
            if (provider == null) return Results.NotFound();
            var rows = db.LeaveRequests.Where(l => l.ProviderId == provider.ProviderId && (recordStatus == 0 || l.StatusId == recordStatus))
                .Select(db.DashboardRow);
            var descending = sort?.EndsWith("_desc", StringComparison.OrdinalIgnoreCase) == true;
            var sorted = Sorted(Filtered(rows, filterName, filterValue), descending ? sort[..^5] : sort, descending).ToList();
            int current = page ?? 1, size = pagesize ?? 10;
            response.Headers["X-Pagination"] = JsonSerializer.Serialize(new
            {
                CurrentPage = current, PageSize = size, TotalCount = sorted.Count,
                TotalPages = (int)Math.Ceiling(sorted.Count / (double)size)
            });
            return Results.Ok(sorted.Skip((current - 1) * size).Take(size));
        });

        app.MapGet("recertification/providerrequests", (HttpRequest request, HttpResponse response, string filterBy, string filterValue,
            int statusId, int pageSize, int pageIndex, string sortColumn, string sortOrder) =>
        {
            var provider = db.ProviderByLogin(request.Headers["X-UserId"].FirstOrDefault());
            if (provider == null) return Results.NotFound();
            var rows = db.Recertifications.Where(r => (statusId == 0 || r.StatusId == statusId) && db.Leave(r.LeaveId)?.ProviderId == provider.ProviderId)
                .Select(db.RecertificationRow);
            var sorted = Sorted(Filtered(rows, filterBy, filterValue), sortColumn, "DESC".Equals(sortOrder, StringComparison.OrdinalIgnoreCase)).ToList();
            response.Headers["X-Pagination"] = sorted.Count.ToString();
            return Results.Ok(sorted.Skip((pageIndex - 1) * pageSize).Take(pageSize));
        });

        app.MapGet("recertification/recertificationProvider/{id}", (int id) => Found(db.Recertifications.Find(r => r.Id == id)));
        app.MapPut("recertification/request/{id}", (int id, UpdateRecertificationDTO update) =>
        {
            var recertification = db.Recertifications.Find(r => r.Id == id);
            if (recertification == null) return Results.NotFound();
            recertification.EpisodicFrequencyCount = update.EpisodicFrequencyCount;
            recertification.EpisodicWeekOrMonth = update.EpisodicWeekOrMonth;
            recertification.DurationFlareupsCount = update.DurationFlareupsCount;
            recertification.DurationDaysOrHours = update.DurationDaysOrHours;
            recertification.ProviderRemarks = update.ProviderRemarks;
            recertification.ModifiedDate = DateTime.Now;
            if (update.IsSubmit) recertification.StatusId = db.SubmittedRecertificationStatusId;
            return Results.Ok();
        });

        app.MapGet("Provider/hcpdemographics/{userName}", (string userName) => Found(db.ProviderByLogin(userName)));
        app.MapGet("provider/providerdemographics/{id}", (int id) => Found(db.Providers.Find(p => p.ProviderId == id)));
        app.MapGet("ProviderRegistration/providerLicense", (string providerLicense, string providerLicenseState) =>
            db.Providers.Any(p => Same(p.ProviderLicense, providerLicense) && Same(p.ProviderLicenseState, providerLicenseState)));
        app.MapPost("ProviderRegistration/providerregistration", (Provider provider) =>
        {
            provider.ProviderId = db.Providers.Select(p => p.ProviderId).DefaultIfEmpty().Max() + 1;
            db.Providers.Add(provider);
            return provider.ProviderId;
        });

        app.MapGet("employee/leaverequest/{id}", (int id) => Found(db.Leave(id)));
        app.MapGet("provider/hleaverequestdetails/{id}", (int id) =>
            db.Leave(id) is { } leave ? Results.Ok(new LeaveRequestDetail { LeaveRequest = leave }) : Results.NotFound());
        app.MapGet("employee/employeedetails/{ein}", (int ein) => Found(db.Employees.Find(e => e.EIN == ein)));
        app.MapGet("provider/getHCPAssignedDate/{id}", (int id) => Found(db.CaseHistory
            .Where(h => h.LeaveId == id && h.StatusId == db.ProviderCaseStatusId).MaxBy(h => h.CreatedDate)));

        MapFacts(app, "medicalfactemployee", db.EmployeeFacts, db);
        MapFacts(app, "medicalfactfamily", db.FamilyFacts, db);

        app.MapGet("provider/providerattachments", (int providerID) =>
            db.Attachments.Where(a => a.ProviderId == providerID).OrderByDescending(a => a.AttachmentId));
        app.MapPost("provider/providerattachment", (ProviderAttachment attachment) =>
        {
            attachment.AttachmentId = db.Attachments.Count + 1;
            attachment.CreatedDate = DateTime.Now;
            db.Attachments.Add(attachment);
            return Results.Ok();
        });
        return app;
    }

    /// <summary>
    /// A leave request's certification: the last one posted for it is given back.
    /// </summary>
    private static void MapFacts<T>(WebApplication app, string route, Dictionary<int, T> facts, Data db) where T : MedicalFactEmployee
    {
        app.MapGet($"provider/{route}/{{leaveId}}", (int leaveId) => Found(facts.GetValueOrDefault(leaveId)));
        app.MapPost($"provider/{route}", (T fact) =>
        {
            if (db.Leave(fact.LeaveId) == null) return Results.NotFound();
            facts[fact.LeaveId] = fact;
            return Results.Ok();
        });
    }

    private static IResult Found(object value) => value == null ? Results.NotFound() : Results.Ok(value);

    private static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Keeps the rows whose property named by filterBy (EIN, EmployeeName, LeaveId, Id, in any
    /// case) holds filterValue: text in part, numbers whole. Another name, or no value, keeps all.
    /// </summary>
    private static IEnumerable<T> Filtered<T>(IEnumerable<T> rows, string filterBy, string filterValue)
    {
        var property = Property<T>(filterBy);
        if (property == null || string.IsNullOrWhiteSpace(filterValue)) return rows;
        return property.PropertyType == typeof(string)
            ? rows.Where(r => ((string)property.GetValue(r))?.Contains(filterValue.Trim(), StringComparison.OrdinalIgnoreCase) == true)
            : rows.Where(r => Convert.ToString(property.GetValue(r)) == filterValue.Trim());
    }

    private static IEnumerable<T> Sorted<T>(IEnumerable<T> rows, string column, bool descending)
    {
        var property = Property<T>(column);
        if (property == null) return rows;
        return descending ? rows.OrderByDescending(r => property.GetValue(r)) : rows.OrderBy(r => property.GetValue(r));
    }

    private static PropertyInfo Property<T>(string name) => string.IsNullOrEmpty(name) ? null
        : typeof(T).GetProperty(name, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
}

/// <summary>
/// What the stand-in holds: the seed's lists, and what providers register, post and upload.
/// </summary>
public class Data
{
    public int ProviderCaseStatusId { get; set; }
    public int SubmittedRecertificationStatusId { get; set; }
    public List<string> States { get; set; }
    public List<LeaveReason> LeaveReasons { get; set; }
    public List<Relation> Relations { get; set; }
    public List<CaseStatus> Statuses { get; set; }
    public List<DenialReason> DenialReasons { get; set; }
    public List<RecertificationStatus> RecertificationStatuses { get; set; }
    public List<EmployeeDetail> Employees { get; set; }
    public List<LeaveRequest> LeaveRequests { get; set; }
    public List<CaseHistory> CaseHistory { get; set; }
    public List<RecertificationProviderDTO> Recertifications { get; set; }
    public List<Provider> Providers { get; set; } = new();
    public List<ProviderAttachment> Attachments { get; set; } = new();
    public Dictionary<int, MedicalFactEmployee> EmployeeFacts { get; set; } = new();
    public Dictionary<int, MedicalFactFamily> FamilyFacts { get; set; } = new();

    public Provider ProviderByLogin(string login) =>
        Providers.Find(p => string.Equals(p.HCPLoginName, login, StringComparison.OrdinalIgnoreCase));

    public LeaveRequest Leave(int id) => LeaveRequests.Find(l => l.LeaveId == id);

    private string EmployeeName(int ein) => Employees.Find(e => e.EIN == ein) is { } e ? $"{e.FirstName} {e.LastName}" : null;

    public LRDashboardDetails DashboardRow(LeaveRequest leave) => new()
    {
        LeaveId = leave.LeaveId,
        EIN = leave.EIN,
        EmployeeName = EmployeeName(leave.EIN),
        ReasonName = LeaveReasons.Find(r => r.ReasonId == leave.ReasonId)?.ReasonName,
        RelationId = leave.RelationId,
        RelationName = Relations.Find(r => r.RelationId == leave.RelationId)?.RelationName,
        StatusId = leave.StatusId,
        StatusDescription = Statuses.Find(s => s.StatusID == leave.StatusId)?.Description,
        CreatedDate = leave.CreatedDate,
        LeaveStartDate = leave.LeaveStartDate,
        LeaveEndDate = leave.LeaveEndDate
    };

    public ViewRecertificationDTO RecertificationRow(RecertificationProviderDTO recertification)
    {
        var ein = Leave(recertification.LeaveId)?.EIN ?? 0;
        return new()
        {
            Id = recertification.Id,
            LeaveId = recertification.LeaveId,
            EIN = ein,
            EmployeeName = EmployeeName(ein),
            StatusId = recertification.StatusId,
            StatusName = RecertificationStatuses.Find(s => s.Id == recertification.StatusId)?.Name,
            CreatedDate = recertification.CreatedDate,
            ModifiedDate = recertification.ModifiedDate
        };
    }
}
