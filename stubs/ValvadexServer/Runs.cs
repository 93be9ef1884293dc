// Stand-in for the Valvadex backend (not available here): the runs of each user, their sync and their Strava link, as
// the BranoLia SDK's running calls and the app's RealmSynchronizer use them. Records are kept as sent, with the server's
// index and updatedTime (its clock); state is kept in memory like the accounts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ValvadexServer
{
    public class Run
    {
        public string Owner;
        public JsonObject Record;
        public JsonNode Metrics;
        public JsonNode Locations;
    }

    public static class Runs
    {
        public static void Map(WebApplication app, Accounts accounts)
        {
            var runs = new Dictionary<string, Run>();
            long lastIndex = 0;

            // {runUuid: updatedTime} of the runs an install holds → what it lacks, what changed since, what is gone.
            app.MapPost("/v2/users/{uuid}/runnings/sync", async (HttpContext ctx, string uuid) =>
            {
                var account = await Program.Authorized(ctx, accounts, uuid);
                var held = account == null ? null : (await JsonNode.ParseAsync(ctx.Request.Body)).AsObject();
                if (held == null)
                {
                    return;
                }
                await Program.Json(ctx, Program.Locked(runs, () =>
                {
                    var mine = runs.Where(r => r.Value.Owner == account.Uuid).ToDictionary(r => r.Key, r => (long)r.Value.Record["updatedTime"]);
                    return new Dictionary<string, List<string>>
                    {
                        ["downloadList"] = mine.Keys.Where(k => !held.ContainsKey(k)).ToList(),
                        ["updateList"] = held.Where(h => mine.ContainsKey(h.Key) && (h.Value == null || (long)h.Value < mine[h.Key])).Select(h => h.Key).ToList(),
                        ["removeList"] = held.Where(h => !mine.ContainsKey(h.Key)).Select(h => h.Key).ToList()
                    };
                }));
            });

            app.MapPost("/v2/users/{uuid}/runnings", async (HttpContext ctx, string uuid) =>
            {
                var account = await Program.Authorized(ctx, accounts, uuid);
                var body = account == null ? null : (await JsonNode.ParseAsync(ctx.Request.Body)).AsObject();
                if (body == null)
                {
                    return;
                }
                var record = body["record"]?.DeepClone().AsObject();
                var runUuid = (string)record?["uuid"];
                JsonNode echo = null;
                var refusal = Program.Locked(runs, () =>
                {
                    if (runUuid == null)
                    {
                        return "BadParameter";
                    }
                    if (runs.TryGetValue(runUuid, out var taken))
                    {
                        return taken.Owner == account.Uuid ? "AlreadyUploaded" : "DuplicatedUuid";
                    }
                    record["index"] = ++lastIndex;
                    record["updatedTime"] = Accounts.NowMillis();
                    runs[runUuid] = new Run { Owner = account.Uuid, Record = record, Metrics = body["metrics"]?.DeepClone() ?? new JsonArray(), Locations = body["locations"]?.DeepClone() ?? new JsonArray() };
                    echo = record.DeepClone();
                    return null;
                });
                await (refusal != null ? Program.Error(ctx, refusal) : Program.Json(ctx, echo));
            });

            app.MapGet("/v2/users/{uuid}/runnings/{runUuid}", (HttpContext ctx, string uuid, string runUuid) =>
                Answer(ctx, accounts, runs, uuid, runUuid, run => run.Record.DeepClone()));
            app.MapGet("/v2/users/{uuid}/runnings/{runUuid}/full", (HttpContext ctx, string uuid, string runUuid) =>
                Answer(ctx, accounts, runs, uuid, runUuid, run => new JsonObject
                {
                    ["record"] = run.Record.DeepClone(), ["metrics"] = run.Metrics.DeepClone(), ["locations"] = run.Locations.DeepClone()
                }));

            // Rename: the title sent replaces the stored one.
            app.MapPut("/v2/users/{uuid}/runnings/{runUuid}", async (HttpContext ctx, string uuid, string runUuid) =>
            {
                var title = (string)(await JsonNode.ParseAsync(ctx.Request.Body))["title"];
                await Answer(ctx, accounts, runs, uuid, runUuid, run =>
                {
                    run.Record["title"] = title ?? (string)run.Record["title"];
                    return Touched(run);
                });
            });

            app.MapDelete("/v2/users/{uuid}/runnings/{runUuid}", (HttpContext ctx, string uuid, string runUuid) =>
                Answer(ctx, accounts, runs, uuid, runUuid, run => runs.Remove(runUuid) ? run.Record.DeepClone() : null));
            app.MapDelete("/v2/users/{uuid}/runnings/delete", async (HttpContext ctx, string uuid) =>
            {
                var account = await Program.Authorized(ctx, accounts, uuid);
                if (account != null)
                {
                    await Program.Json(ctx, Program.Locked(runs, () =>
                    {
                        var removed = new List<JsonNode>();
                        foreach (string runUuid in ctx.Request.Query["index"])
                        {
                            if (runs.TryGetValue(runUuid, out var run) && run.Owner == account.Uuid && runs.Remove(runUuid))
                            {
                                removed.Add(run.Record.DeepClone());
                            }
                        }
                        return removed;
                    }));
                }
            });

            app.MapPost("/v1/users/{uuid}/runnings/{runUuid}/strava", async (HttpContext ctx, string uuid, string runUuid) =>
            {
                var link = await JsonNode.ParseAsync(ctx.Request.Body);
                await Answer(ctx, accounts, runs, uuid, runUuid, run =>
                {
                    run.Record["stravaActivityId"] = link["activityId"]?.DeepClone();
                    run.Record["stravaLastSyncedTime"] = link["lastSyncedTime"]?.DeepClone();
                    return Touched(run);
                });
            });
        }

        // Answers what work makes of the caller's run, or refuses an unknown run or another user's token.
        private static async Task Answer(HttpContext ctx, Accounts accounts, Dictionary<string, Run> runs, string uuid, string runUuid, Func<Run, JsonNode> work)
        {
            var account = await Program.Authorized(ctx, accounts, uuid);
            if (account == null)
            {
                return;
            }
            var answer = Program.Locked(runs, () => runs.TryGetValue(runUuid, out var run) && run.Owner == account.Uuid ? work(run) : null);
            await (answer == null ? Program.Error(ctx, "BadParameter", 404) : Program.Json(ctx, answer));
        }

        private static JsonNode Touched(Run run)
        {
            run.Record["updatedTime"] = Math.Max(Accounts.NowMillis(), (long)run.Record["updatedTime"] + 1);
            return run.Record.DeepClone();
        }
    }
}
