/*
 * Reads a manifest and a hash cache from camelCase JSON through the generated context and checks
 * each property. It then writes each one back and expects the exact input text, so property names,
 * their order and the date format must all survive.
 */
using System;
using System.Text.Json;
using Xunit;

namespace Starter;

/// <summary>
/// The manifest and the hash cache read and written through the generated camelCase context.
/// </summary>
public class UpdateJsonContextTests {
	[Fact]
	public void ManifestAndCacheRoundTripInCamelCase() {
		const string manifestJson = """{"version":"2.1.0","files":{"bin/app.exe":"9f86d081"}}""";
		UpdateManifest manifest = JsonSerializer.Deserialize(manifestJson, UpdateJsonContext.Default.UpdateManifest)!;
		Assert.Equal("2.1.0", manifest.Version);
		Assert.Equal("9f86d081", manifest.Files["bin/app.exe"]);
		Assert.Equal(manifestJson, JsonSerializer.Serialize(manifest, UpdateJsonContext.Default.UpdateManifest));

		const string cacheJson = """{"files":{"bin/app.exe":{"size":1024,"lastWriteUtc":"2026-01-02T03:04:05Z","hash":"9f86d081"}}}""";
		HashCache cache = JsonSerializer.Deserialize(cacheJson, UpdateJsonContext.Default.HashCache)!;
		HashCacheEntry entry = cache.Files["bin/app.exe"];
		Assert.Equal(1024, entry.Size);
		// DateTime equality ignores Kind, so the Utc kind read from the trailing Z is checked only
		// by the round trip below, which must write the Z back.
		Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc), entry.LastWriteUtc);
		Assert.Equal("9f86d081", entry.Hash);
		Assert.Equal(cacheJson, JsonSerializer.Serialize(cache, UpdateJsonContext.Default.HashCache));
	}
}
