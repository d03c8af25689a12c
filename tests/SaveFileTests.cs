/*
 * Checks the save-slot file manager and the data tables it stores. The first test writes two
 * tables to slot 3, reads them back with their types, then uses file write times to steer which
 * slot counts as newest. The second test reads a Logger file back while the logger may still hold
 * it open.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>JOBS.md 33: the save-slot library (as on the device) writes a slot's property tables and reads them back; Logger writes lines.</summary>
public class SaveFileTests {
	[Fact]
	public void SlotTablesRoundTripAndNewestSlotIsFound() {
		EngineHost.Reset();
		EngineHost.DataFolder = GameHost.NewDataFolder();
		FileMgr files = new FileMgr();

		DataMgr saved = new DataMgr();
		DataTable player = saved.getDataTable("player", true);
		player.htData["name"] = "Sir Jorgin";
		player.htData["pos"] = new Vector3(1.5f, -2f, 3f);
		player.htData["coins"] = 42;
		// This read with a default is the only thing that puts "chests" into the world table; the
		// getInt check below expects 7 from it.
		saved.getDataTable("world", true).getString("chests", "7");
		FileWriteStream output = files.getSaveGameStream();
		saved.saveToStream(output);
		// Slot 3 gives the file name read back below as "save3_player.bin".
		files.saveMemoryStream(output.ms, files.getSaveGamePlayerFilename(3));

		DataMgr loaded = new DataMgr();
		FileReadStream input = files.getLoadGameStream("save3_player.bin");
		loaded.loadFromStream(input);
		input.close();
		// Two tables were made: player and world.
		Assert.Equal(2, loaded.htDataTable.Count);
		Hashtable table = loaded.getDataTable("player").htData;
		Assert.Equal(3, table.Count);
		Assert.Equal("Sir Jorgin", table["name"]);
		Assert.Equal(new Vector3(1.5f, -2f, 3f), table["pos"]);
		Assert.Equal(42, table["coins"]);
		Assert.Equal(7, loaded.getDataTable("world").getInt("chests"));
		// Slot 4 was never written, so loading it yields null.
		Assert.Null(files.getLoadGameStream("save4_player.bin"));

		// A new game writes the autosave slot; the newest player file names the slot to continue.
		File.SetLastWriteTimeUtc(Path.Combine(files.getDocPath(), "save3_player.bin"), System.DateTime.UtcNow.AddMinutes(-1));
		files.createNewGame();
		Assert.Equal(16, new FileInfo(Path.Combine(files.getDocPath(), "autosave_player.bin")).Length);
		Assert.Equal(0, files.getMostRecentGameIndex());
		// Moving slot 3 a minute ahead makes it newer than the autosave, so its index 3 wins.
		File.SetLastWriteTimeUtc(Path.Combine(files.getDocPath(), "save3_player.bin"), System.DateTime.UtcNow.AddMinutes(1));
		Assert.Equal(3, files.getMostRecentGameIndex());
	}

	[Fact]
	public void LoggerWritesTimestampedLines() {
		string path = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N") + ".log");
		Logger log = new Logger(path);
		log.WriteLine("first");
		log.WriteLine("second");
		// FileShare.ReadWrite allows reading while the logger may still have the file open for
		// writing.
		using (StreamReader r = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) {
			string[] lines = r.ReadToEnd().TrimEnd().Split('\n');
			Assert.Equal(2, lines.Length);
			Assert.EndsWith(": first", lines[0].TrimEnd());
			// The text before ": second" must parse as a date.
			Assert.True(System.DateTime.TryParse(lines[1].Substring(0, lines[1].LastIndexOf(": second")), out _));
		}
	}
}
