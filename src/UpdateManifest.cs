using System.Collections.Generic;

namespace Starter;

/// <summary>
/// The update manifest: the version on offer and the hash of each of its files.
/// </summary>
internal sealed class UpdateManifest {
	public string Version { get; set; } = "";

	/// <summary>Hex hash of each file, keyed by its path relative to the install folder.</summary>
	public Dictionary<string, string> Files { get; set; } = new();
}
