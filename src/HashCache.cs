using System;
using System.Collections.Generic;

namespace Starter;

/// <summary>
/// Hashes computed earlier, keyed by path relative to the install folder, so a file need not be
/// hashed again while it keeps its size and write time.
/// </summary>
internal sealed class HashCache {
	public Dictionary<string, HashCacheEntry> Files { get; set; } = new();
}

/// <summary>
/// One cached hash and the size and write time it is trusted for.
/// </summary>
internal sealed class HashCacheEntry {
	public long Size { get; set; }
	public DateTime LastWriteUtc { get; set; }
	public string Hash { get; set; } = "";
}
