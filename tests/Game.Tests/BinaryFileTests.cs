/*
 * Checks the binary record file three ways. A best record is written as four ints, survives a
 * restart and shows on the ranking screen. Opening a missing file for reading, or a path that is a
 * directory for writing, reports failure. An object with nested flags and a list round-trips field
 * by field, while an engine-object field comes back null.
 */
using System.IO;
using Xunit;

public class BinaryFileTests
{
	[Fact]
	public void BestRecordIsSavedAndReloadedField_by_field()
	{
		Launch game = new Launch();
		uiBestRecord best = UIMng.GetInstance.m_scBestRecord;
		// A fresh data folder holds no best record, so this one is kept and written to
		// BestRecord.qr.
		best.compareBestRecord(new QA_RECORD { m_ArrowCount = 14, m_MaxCombo = 5, m_Country = 6, m_Score = 1234 });
		// Four ints, nothing else.
		Assert.Equal(16, new FileInfo(Path.Combine(game.Data, "BestRecord.qr")).Length);

		Launch again = game.Restart();
		again.Run("tap btnRanking");
		QA_RECORD loaded = UIMng.GetInstance.m_scBestRecord.m_BestScore;
		Assert.Equal(new[] { 14, 5, 6, 1234 }, new[] { loaded.m_ArrowCount, loaded.m_MaxCombo, loaded.m_Country, loaded.m_Score });
		// The restarted game reads the record back, and the ranking screen shows the score with a
		// thousands separator, so 1234 appears as 1,234.
		Assert.Equal("1,234", again.Show("lblBestScore"));
		Assert.Equal("14", again.Show("lblBestArrow"));
	}

	[Fact]
	public void AMissingFileReadsAsNothingAndAnUnwritableOneFailsToOpen()
	{
		cBinaryFileSystem file = new cBinaryFileSystem();
		string dir = Path.Combine(Path.GetTempPath(), "archery-missing-" + System.Guid.NewGuid().ToString("N"));
		// The random folder does not exist, so read mode finds no file and create returns false.
		Assert.False(file.create(Path.Combine(dir, "none.qr"), true));
		file.close();
		Directory.CreateDirectory(Path.Combine(dir, "taken.qr"));
		// A directory already sits at this path, so opening it for writing fails.
		Assert.False(file.create(Path.Combine(dir, "taken.qr"), false));
		file.close();
	}

	[Fact]
	public void ObjectsKeepNestedFlagsListsAndSkipEngineObjects()
	{
		string path = Path.Combine(Path.GetTempPath(), "archery-bow-" + System.Guid.NewGuid().ToString("N") + ".qr");
		BowInfo bow = new BowInfo { m_Name = "Hunter II", m_QBig = 3000, m_AttatchBowName = "HUNTER BOW" };
		bow.m_State.InsertBit(6);
		bow.m_AttributeList.Add(new BowAttribute { m_Attribute = BowAttribute.ATTRIBUTE.WindPower, m_Value = 6 });
		RANKING rank = new RANKING { m_Country = 2, m_ClearStage = 5, m_Score = 900 };
		cBinaryFileSystem file = new cBinaryFileSystem();
		Assert.True(file.create(path, false));
		file.write(bow);
		file.write(rank);
		file.close();

		BowInfo read = new BowInfo();
		RANKING readRank = null;
		Assert.True(file.create(path, true));
		file.read(read);
		// The ref overload is handed null and fills it with a RANKING read from the file.
		file.read(ref readRank);
		file.close();
		Assert.Equal("Hunter II", read.m_Name);
		Assert.Equal(3000, read.m_QBig);
		Assert.Equal(6u, read.m_State.Get());
		Assert.Equal("HUNTER BOW", read.m_AttatchBowName);
		Assert.Single(read.m_AttributeList);
		Assert.Equal(BowAttribute.ATTRIBUTE.WindPower, read.m_AttributeList[0].m_Attribute);
		Assert.Equal(6f, read.m_AttributeList[0].m_Value);
		Assert.Equal(900, readRank.m_Score);
		// m_uiScore is an engine-object field, which is not written, so it reads back null.
		Assert.Null(readRank.m_uiScore);
	}
}
