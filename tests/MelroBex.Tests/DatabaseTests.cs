using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace MelroBex.Tests;

/// <summary>
/// The shipped MelroBexV2.dll and MelroBexUser.dll (copied beside the tests), opened as the app
/// opens them: parameterless contexts reading the files in the base directory.
/// </summary>
public class DatabaseTests
{
    private static int Probe<T>(DbSet<T> set) where T : class => set.Take(1).ToList().Count;

    [Fact]
    public void EveryDbSet_QueriesAgainstTheShippedFiles()
    {
        foreach (DbContext db in new DbContext[] { new SqliteDContextService(), new SqliteDContextServiceUser() })
        {
            foreach (var prop in db.GetType().GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
            {
                var error = Record.Exception(() => typeof(DatabaseTests).GetMethod(nameof(Probe), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!
                    .MakeGenericMethod(prop.PropertyType.GetGenericArguments()[0]).Invoke(null, [prop.GetValue(db)]));
                Assert.True(error == null, prop.Name + ": " + error?.InnerException?.Message);
            }
        }
    }
}
