// Issue 8, item 1: the data utilities (serializer, cryptography, cache, config values, ranges, texts).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts in GameTest's fresh, per-test config folder, so any files it writes under
/// ConfigFolder are removed afterwards.
/// </summary>
public class DataUtilityTests : GameTest {
	/// <summary>
	/// The es-ES culture comes first and so is the default. The en-GB "off" text is a CDATA section
	/// holding "&lt;Off&gt;", so every round trip must keep markup characters as plain text.
	/// </summary>
	const string Texts = "<data><default_culture>es-ES</default_culture><available_cultures><culture>es-ES</culture><culture>en-GB</culture></available_cultures>"
		+ "<text_groups><text_group id=\"ui\"><text id=\"on\"><es-ES>Sí</es-ES><en-GB>On</en-GB></text><text id=\"off\"><es-ES>No</es-ES><en-GB><![CDATA[<Off>]]></en-GB></text></text_group></text_groups></data>";

	/// <summary>
	/// These are the checks every loaded copy must pass. Cultures keep their listed order. Popup
	/// keys take the form "group/id". Texts are found by id or by position, where index 1 is "off".
	/// Culture keys match regardless of case, so "EN-gb" finds en-GB. An unknown id gives null
	/// rather than throwing.
	/// </summary>
	static void AssertTexts(LocaleData data) {
		Assert.Equal("es-ES", data.DefaultCulture.Name);
		Assert.Equal(new[] { "es-ES", "en-GB" }, data.AvailableCultures.Select(c => c.Name));
		TextGroupData group = data.GetGroup("ui");
		Assert.Equal(new[] { "ui/on", "ui/off" }, group.GetPopupKeys());
		Assert.Equal("On", group["on"].Texts["en-GB"]);
		Assert.Equal("<Off>", group[1].Texts["EN-gb"]);
		Assert.Null(group["missing"]);
	}

	[Fact]
	public void ObjectXMLSerializer_RoundTripsThroughStringFileStreamAndBinary() {
		LocaleData data = ObjectXMLSerializer<LocaleData>.LoadString(Texts);
		AssertTexts(data);

		string xml;
		ObjectXMLSerializer<LocaleData>.SaveString(data, out xml);
		// The saved string must write the en-GB text back as CDATA, not as escaped entities.
		Assert.Contains("<![CDATA[<Off>]]>", xml);
		AssertTexts(ObjectXMLSerializer<LocaleData>.LoadString(xml));

		string file = Path.Combine(ConfigFolder, "texts.xml");
		// Saving to a file needs the folder to exist, because GameTest only picks the path.
		Directory.CreateDirectory(ConfigFolder);
		ObjectXMLSerializer<LocaleData>.Save(data, file);
		AssertTexts(ObjectXMLSerializer<LocaleData>.Load(file));

		var stream = new MemoryStream();
		ObjectXMLSerializer<LocaleData>.Save(data, stream);
		// The bytes are read through a new stream at position 0, since the saving stream is left
		// at its end.
		AssertTexts(ObjectXMLSerializer<LocaleData>.Load(new MemoryStream(stream.ToArray())));

		string binary = Path.Combine(ConfigFolder, "box.bin");
		// Each Vector2 is one axis's (min, max). x runs 1..2, y 3..4 and z 5..6, so Min is (1,3,5)
		// and Max is (2,4,6).
		ObjectXMLSerializer<Range3D>.SaveBinary(new Range3D(new Vector2(1, 2), new Vector2(3, 4), new Vector2(5, 6)), binary);
		Range3D box = ObjectXMLSerializer<Range3D>.LoadBinary(binary);
		Assert.Equal(new Vector3(1, 3, 5), box.Min);
		Assert.Equal(new Vector3(2, 4, 6), box.Max);
	}

	[Fact]
	public void ObjectXMLSerializer_LoadsNoOtherBinaryType() {
		string file = Path.Combine(ConfigFolder, "list.bin");
		Directory.CreateDirectory(ConfigFolder);
		ObjectXMLSerializer<List<int>>.SaveBinary(new List<int> { 1 }, file);
		// A binary file holding another type must be refused with SerializationException, even
		// though it was written by the same serializer class.
		Assert.Throws<SerializationException>(() => ObjectXMLSerializer<Range3D>.LoadBinary(file));
	}

	[Fact]
	public void EmptyTextElements_LeaveTheNextElementsIntact() {
		XmlReader reader = XmlReader.Create(new StringReader("<data><name/><name><en-GB>P</en-GB></name></data>"));
		reader.ReadToDescendant("name");
		var serializer = new XmlSerializer(typeof(I18nBaseString), new XmlRootAttribute("name"));
		// The first <name/> is empty. Reading it must consume only that element, so the next read
		// gets the second name and its en-GB "P".
		serializer.Deserialize(reader);
		Assert.Equal("P", ((I18nBaseString)serializer.Deserialize(reader))["en-GB"]);
		// An empty text_group placed before "ui" must leave the groups after it readable.
		AssertTexts(ObjectXMLSerializer<LocaleData>.LoadString(Texts.Replace("<text_groups>", "<text_groups><text_group id=\"a\"/>")));
	}

	[Fact]
	public void CharactersData_GetsTheNamedSettingOfACharacter() {
		CharactersData characters = ObjectXMLSerializer<CharactersData>.LoadString("<data><character id=\"a\"><settings><setting id=\"chat_color\">#FFFFFF</setting></settings></character></data>");
		// This passes only if CharacterData.ChatColorId names the "chat_color" setting.
		Assert.Equal("#FFFFFF", characters.GetCharacterSetting("a", CharacterData.ChatColorId).Value);
	}

	[Fact]
	public void CDataStringAndLocaleAsset_ReadWhatTheyWrite() {
		string xml;
		ObjectXMLSerializer<CDataString>.SaveString("a < b & c", out xml);
		Assert.Contains("<![CDATA[a < b & c]]>", xml);
		Assert.Equal("a < b & c", (string)ObjectXMLSerializer<CDataString>.LoadString(xml));

		// The same document is wrapped as <LocaleAsset><Data>…</Data></LocaleAsset>, so the asset
		// reader is checked on identical content.
		string asset = "<LocaleAsset>" + Texts.Replace("<data>", "<Data>").Replace("</data>", "</Data>") + "</LocaleAsset>";
		AssertTexts(LocaleAsset.Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(asset))).Data);
	}

	[Fact]
	public void Cryptography_RoundTripsWithAFreshIvAndFailsWithAnotherPassword() {
		// The text mixes non-ASCII characters so that the UTF-8 round trip is exercised.
		const string text = "<data>ñandú €</data>";
		string first = Cryptography.Encrypt(text, AppLogic.EncryptionPassword);
		string second = Cryptography.Encrypt(text, AppLogic.EncryptionPassword);
		// Two encryptions of the same text must differ, because each uses a fresh IV. Each result
		// has two '|'-separated parts.
		Assert.NotEqual(first, second);
		Assert.Equal(2, first.Split('|').Length);
		Assert.Equal(text, Cryptography.Decrypt(first, AppLogic.EncryptionPassword));
		Assert.Equal(text, Cryptography.Decrypt(second, AppLogic.EncryptionPassword));
		// A wrong password must give a different string from Decrypt rather than throw, or the
		// test fails.
		Assert.NotEqual(text, Cryptography.Decrypt(first, "0123456789abcdef"));
	}

	[Fact]
	public void LocaleManager_KeysTextsAsGroupAndIdAndFollowsCulture() {
		LocaleManager locale = Kit.Loaders();
		// The manager is expected to start on the default culture es-ES. Index 1 is expected to be
		// en-GB, which gives "On".
		Assert.Equal("es-ES", locale.CurrentCulture.Name);
		Assert.Equal("Sí", (string)locale.GetText(R.Locale.ui_on));
		Assert.True(locale.ContainsText("ui", "on"));
		locale.CurrentCultureIndex = 1;
		Assert.Equal("On", (string)locale.GetText("ui", "on"));
	}

	/// <summary>
	/// The item has a fixed path, so every write in the test goes to the same cache file.
	/// </summary>
	class Item : ICacheable {
		public string RelativePath { get { return "cache/item.txt"; } }
		public long Timestamp { get; set; }
	}

	[Fact]
	public void CacheManager_WritesReadsAndUpdatesByTimestamp() {
		var cache = new CacheManager(ConfigFolder);
		var item = new Item { Timestamp = 5 };
		// Nothing has been written yet, so an update is needed.
		Assert.True(cache.HasToUpdate(item));

		cache.WriteText(item, "hello");
		Assert.Equal("hello", cache.ReadText(item));
		Assert.False(cache.HasToUpdate(item));
		item.Timestamp = 6;
		// Raising the timestamp from 5 to 6 makes the cached copy stale. WriteBytes then records
		// 6.
		Assert.True(cache.HasToUpdate(item));

		cache.WriteBytes(item, new byte[] { 1, 2, 3 });
		Assert.Equal(new byte[] { 1, 2, 3 }, cache.ReadBytes(item));
		Assert.False(cache.HasToUpdate(item));

		// The cache keeps its stamp beside the file with a ".timestamp" suffix. An unreadable
		// stamp must count as stale even for timestamp 0.
		File.WriteAllText(cache.GetAbsolutePath(item) + ".timestamp", "not a number");
		item.Timestamp = 0;
		Assert.True(cache.HasToUpdate(item));
	}

	/// <summary>
	/// P wraps text in a ConfigDataParam named "p", so each cast below tests one implicit
	/// conversion.
	/// </summary>
	static ConfigDataParam P(string text) {
		return new ConfigDataParam("p", text);
	}

	[Fact]
	public void ConfigDataParam_ConvertsEachFormat() {
		// Only the outer spaces are trimmed; the inner space stays.
		Assert.Equal("a b", (string)P("  a b "));
		Assert.Equal(new[] { "a", "b" }, (string[])P("a,b"));
		Assert.True(P("True"));
		Assert.Equal(new[] { true, false }, (bool[])P("true,false"));
		Assert.Equal(7u, (uint)P("7"));
		Assert.Equal(new[] { 1, -2 }, (int[])P("1,-2"));
		Assert.Equal(1.5f, (float)P("1.5"));
		Assert.Equal(new[] { 0.5, 2 }, (double[])P("0.5,2"));
		Assert.Equal(new Color(1, 0, 0, 1), (Color)P("#FF0000"));
		// Three 0..255 components give an opaque colour. In the list at 740, a given alpha of 0 is
		// kept.
		Assert.Equal((Color)new Color32(0, 255, 0, 255), (Color)P("0,255,0"));
		Color[] colors = P("[255,0,0,255],[0,0,255,0]");
		Assert.Equal(new[] { new Color(1, 0, 0, 1), new Color(0, 0, 1, 0) }, colors);
		Assert.Equal(new[] { new Color(1, 0, 0, 1), new Color(0, 0, 1, 1) }, (Color[])P("#FF0000,#0000FF"));
		// Spaces after commas are allowed. Vector arrays need each entry in brackets.
		Assert.Equal(new Vector2(1, 2.5f), (Vector2)P("1, 2.5"));
		Assert.Equal(new[] { new Vector2(1, 2), new Vector2(3.25f, 4) }, (Vector2[])P("[1,2],[3.25,4]"));
		Assert.Equal(new[] { new Vector3(1, 2, 3) }, (Vector3[])P("[1,2,3]"));
		Assert.Equal(new Vector4(1, 2, 3, 4), (Vector4)P("1,2,3,4"));

		// On failures, an unparsable int gives 0. Any bad array entry makes the whole array null.
		// Unbracketed "1,2" is not a Vector2 array. Two numbers give a default Vector3.
		Assert.Equal(0, (int)P("seven"));
		Assert.Null((int[])P("1,x"));
		Assert.Null((Vector2[])P("1,2"));
		Assert.Equal(default(Vector3), (Vector3)P("1,2"));
	}

	[Fact]
	public void ConfigDataParam_KeepsEveryArrayEntryAndReadsDecimalsInAnyCulture() {
		// A bracketed colour with three components gets alpha 1, and negative vector components
		// are read too.
		Assert.Equal(new[] { new Color(1, 0, 0, 1) }, (Color[])P("[255,0,0]"));
		Assert.Equal(new[] { new Vector2(-1, 2.125f) }, (Vector2[])P("[-1, 2.125]"));
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		// es-ES uses a comma as its decimal separator, so "0.5" still reading as 0.5 shows parsing
		// does not follow the thread culture. The finally block restores the culture for later
		// tests on this thread.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
		try {
			Assert.Equal(0.5f, (float)P("0.5"));
			Assert.Equal(new Vector2(1, 2.5f), (Vector2)P("1, 2.5"));
		}
		finally {
			Thread.CurrentThread.CurrentCulture = culture;
		}
	}

	[Fact]
	public void ConfigData_WithoutSettingsOrVarsTakesNewOnes() {
		// The document has no settings or vars elements. Lookups must give null, and adding must
		// still work.
		ConfigData config = ObjectXMLSerializer<ConfigData>.LoadString("<config><paths/></config>");
		Assert.Null(config.GetSetting("cursor"));
		config.AddSetting("cursor", "true");
		config.AddVar("a", "b");
		Assert.Equal("b", config.GetVar("a").Value);
	}

	[Fact]
	public void Range_EdgesWrapAndOverlap() {
		var range = new Range(0, 10);
		// Contains excludes both ends unless its second argument is true.
		Assert.False(range.Contains(0));
		Assert.False(range.Contains(10));
		Assert.True(range.Contains(10, true));
		Assert.True(range.Contains(5));
		Assert.Equal(0, range.Limit(-1));
		Assert.Equal(10, range.Limit(11));
		// LimitLoop wraps by the width 10 only once. 12 becomes 2 and -3 becomes 7, but 25 becomes
		// 15, not 5.
		Assert.Equal(2, range.LimitLoop(12));
		Assert.Equal(7, range.LimitLoop(-3));
		Assert.Equal(15, range.LimitLoop(25));
		// Lerp(0.25) gives 0 + 10 × 0.25 = 2.5, and InverseLerp(5) gives 5 / 10 = 0.5.
		Assert.Equal(2.5f, range.Lerp(0.25f));
		Assert.Equal(0.5f, range.InverseLerp(5));

		// Ranges that touch at 5 count as intersecting. The intersection of disjoint ranges is
		// default.
		Assert.True(new Range(0, 5).Intersects(new Range(5, 8)));
		Assert.False(new Range(0, 5).Intersects(new Range(6, 8)));
		Assert.True(new Range(0, 5).Intersection(new Range(6, 8)).IsDefault);
		Assert.Equal("(2,4)", new Range(0, 4).Intersection(new Range(2, 6)).ToString());
		// (0,4) and (2,6) overlap over 2 of their combined span of 6, giving 1/3. Disjoint ranges
		// give 0.
		Assert.Equal(1f / 3f, new Range(0, 4).Similarity(new Range(2, 6)), 5);
		Assert.Equal(0f, new Range(0, 1).Similarity(new Range(2, 3)));

		var inertia = new Inertia { Value = 9, Target = 11 };
		// Target 11 lies outside the range, so both values shift by the width 10: Target becomes 1
		// and Value becomes -1. This keeps their gap of 2.
		range.LimitLoop(inertia);
		Assert.Equal(-1, inertia.Value, 4);
		Assert.Equal(1, inertia.Target, 4);
		// GetRandom must stay inside (2,3) with its ends included, checked over 50 draws.
		for (int i = 0; i < 50; i++) Assert.True(new Range(2, 3).Contains(new Range(2, 3).GetRandom(), true));
	}

	[Fact]
	public void Range3D_AppliesEachAxis() {
		var box = new Range3D(new Range(0, 10), new Range(0, 2), new Range(0, 4));
		// The axis widths are 10, 2 and 4. InverseLerp(1) gives 1/10, 1/2 and 1/4, and Lerp(0.5)
		// gives (5, 1, 2).
		Assert.Equal(new Vector3(0.1f, 0.5f, 0.25f), box.InverseLerp(1));
		Assert.Equal(new Vector3(5, 1, 2), box.Lerp(0.5f));
		// y = 0 lies on an edge, so the point is inside only when edges count.
		Assert.False(box.Contains(new Vector3(5, 0, 2)));
		Assert.True(box.Contains(new Vector3(5, 0, 2), true));
		Assert.Equal(new Vector3(10, 0, 3), box.Limit(new Vector3(12, -1, 3)));
		// Each axis wraps on its own. 12 becomes 12 − 10 = 2, 1 stays, and 5 becomes 5 − 4 = 1.
		Assert.Equal(new Vector3(2, 1, 1), box.LimitLoop(new Vector3(12, 1, 5)));
		Assert.True(box.Contains(box.GetRandom(), true));

		var inertia = new Inertia3D { Target = new Vector3(11, 1, -1) };
		// Targets x 11 → 1 and z -1 → 3 wrap, while y 1 is inside and stays.
		box.LimitLoop(inertia);
		Assert.Equal(1, inertia.X.Target, 4);
		Assert.Equal(1, inertia.Y.Target, 4);
		Assert.Equal(3, inertia.Z.Target, 4);
	}
}
