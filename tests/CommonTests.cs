/*
 * Tests the repository-side model against manifest.xml and small built-in templates. Each read
 * runs under a forced culture, because the tests expect localized fields to follow the current
 * culture and to fall back to the document's default language. The tests cover CDU manifest
 * loading, deprecation marking, required-part errors, FB and LN template loading, RepositoryInfo
 * save and load, sorting of input descriptors, and serialization of every exception type in the
 * assembly. Helpers reload and edit the manifest per case, so no edit carries over between
 * assertions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Xunit;

namespace Radius.SiriusCAD.Cloud.Common.Tests
{
	public class CommonTests
	{
		const string ManifestPath = "manifest.xml";
		const string FBFields = "<category>Logic</category><name>AND2</name><typeName>And2</typeName>";

		/// <summary>
		/// The finally block restores the previous culture even when read throws, so a failing case
		/// cannot leave a foreign culture on the thread for later tests.
		/// </summary>
		static T InCulture<T>(string culture, Func<T> read)
		{
			var old = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo(culture);
			try
			{
				return read();
			}
			finally
			{
				CultureInfo.CurrentCulture = old;
			}
		}

		static CDUInfo ReadManifest(Action<XElement> change)
		{
			// The manifest is reloaded on every call, so each edit made by change applies to one
			// read only.
			var xe = XElement.Load(ManifestPath);
			change(xe);
			// de-DE is used so that, as the assertions expect, localized texts come from the
			// fallback language rather than the culture.
			return InCulture("de-DE", () => CDUInfo.FromXML(xe));
		}

		static XElement Template(string root, string fields, string desc, string palettePath)
		{
			// The fragments are spliced in as raw markup, so each argument must be well-formed
			// XML, or an empty string to leave that part out.
			return XElement.Parse("<" + root + " id=\"0f8fad5b-d9cb-469f-a165-70867728950e\" defaultLang=\"en\"><summary>" + fields +
				"<desc>" + desc + "</desc><palettePath>" + palettePath + "</palettePath></summary></" + root + ">");
		}

		[Fact]
		public void CduManifestFromFileReadsEveryFieldInCurrentLanguage()
		{
			// Under ru-RU the display name and the input descriptions come out in Russian, while
			// culture-free fields come from the manifest as written.
			var info = InCulture("ru-RU", () => CDUInfo.FromFile(ManifestPath));

			Assert.Equal(new Guid("5d3c2a1e-7f4b-4c8e-9a6d-0b1e2f3a4c5d"), info.TypeId);
			Assert.Equal("BreakerControl", info.Origin);
			Assert.Equal("BreakerControl", info.ExportFileName);
			Assert.Equal("XCBR", info.LNClass);
			Assert.Equal("Q", info.PredefinedPrefix);
			Assert.Equal("Управление выключателем", info.DisplayName);
			Assert.Equal(1, info.Issuer);
			Assert.False(info.Deprecated);
			Assert.False(info.StudentMode);
			Assert.Equal("CDU-XCBR-01", info.ProjectSign);
			// SCL is exposed both as an element and as text lines. The first and last lines are
			// the root's opening and closing tags.
			Assert.Equal("XCBR_1", (string)info.SCL.Element("LNodeType").Attribute("id"));
			Assert.Equal("<SCL>", info.SCLStrings.First());
			Assert.Equal("</SCL>", info.SCLStrings.Last());
			Assert.Equal(new[] { "PosOpen", "PosClosed" }, info.DiscreteInputs.Select(i => i.Name));
			Assert.Equal(new[] { "Выключатель отключен", "Выключатель включен" }, info.DiscreteInputs.Select(i => i.Desc));
			Assert.Equal("Current", info.AnalogInputs.Single().Name);
		}

		[Fact]
		public void CduManifestFromXMLFallsBackToDefaultLangExactly()
		{
			// With no edit the manifest stays complete, so the de-DE read falls back to the
			// English display name without a deprecation marker.
			var info = ReadManifest(xe => { });
			Assert.Equal("Circuit breaker control", info.DisplayName);
			Assert.Equal("Phase current", info.AnalogInputs.Single().Desc);

			info = ReadManifest(xe =>
			{
				// After en is renamed to en-US, no entry matches defaultLang exactly. The fallback
				// therefore does not match by language prefix: the name reduces to the marker and
				// the description is empty.
				xe.Descendants("local").Where(e => (string)e.Attribute("lang") == "en").ToList().ForEach(e => e.SetAttributeValue("lang", "en-US"));
			});
			Assert.Equal("DEPRECATED VERSION", info.DisplayName);
			Assert.Equal(string.Empty, info.AnalogInputs.Single().Desc);
		}

		[Fact]
		public void CduManifestMarksOutdatedOrIncompleteAsDeprecated()
		{
			// Each edit makes the manifest count as deprecated: schemeVers set to 5, a non-numeric
			// cduVers, a missing projectSign, or a non-numeric issuer.
			const string marked = "DEPRECATED VERSION! Circuit breaker control";
			Assert.Equal(marked, ReadManifest(xe => xe.SetAttributeValue("schemeVers", "5")).DisplayName);
			Assert.Equal(marked, ReadManifest(xe => xe.SetAttributeValue("cduVers", "x")).DisplayName);
			Assert.Equal(marked, ReadManifest(xe => xe.Element("projectSign").Remove()).DisplayName);
			Assert.Equal(marked, ReadManifest(xe => xe.Element("summary").Element("issuer").Value = "one").DisplayName);
			// without defaultLang the fallback language is "ru"
			Assert.Equal("DEPRECATED VERSION! Управление выключателем", ReadManifest(xe => xe.SetAttributeValue("defaultLang", null)).DisplayName);
			// When the display name is missing altogether, only the marker remains, with no "! "
			// separator.
			Assert.Equal("DEPRECATED VERSION", ReadManifest(xe => xe.Element("summary").Element("displayName").Remove()).DisplayName);
		}

		[Theory]
		[InlineData("typeId")]
		[InlineData("summary")]
		[InlineData("origin")]
		[InlineData("lnClass")]
		[InlineData("SCL")]
		[InlineData("name")]
		public void CduManifestWithoutMandatoryPartThrowsRepositoryException(string part)
		{
			var exc = Assert.Throws<RepositoryException>(() => ReadManifest(xe =>
			{
				// Every attribute and every element with this name is stripped, wherever it
				// occurs, since the part may be stored either way.
				xe.DescendantsAndSelf().Attributes(part).Remove();
				xe.Descendants(part).Remove();
			}));
			// A missing part is reported with its name in the message and no inner exception. This
			// distinguishes it from the wrapped I/O failure tested next.
			Assert.Contains(part, exc.Message);
			Assert.Null(exc.InnerException);
		}

		[Fact]
		public void CduManifestFromMissingFileThrowsRepositoryException()
		{
			// A missing file still surfaces as RepositoryException, with the FileNotFoundException
			// kept as its inner exception.
			var exc = Assert.Throws<RepositoryException>(() => CDUInfo.FromFile("no-such-manifest.xml"));
			Assert.IsType<FileNotFoundException>(exc.InnerException);
		}

		[Fact]
		public void FBCodedTemplateLoadsLocalizedFields()
		{
			// Under ru-RU, desc matches its ru-RU entry. palettePath has only an en entry, so it
			// falls back to the defaultLang text.
			var info = InCulture("ru-RU", () => FBCodedTemplateInfo.Load(Template("fb", FBFields,
				"<local lang=\"en\">And gate</local><local lang=\"ru-RU\">Логическое И</local>", "<local lang=\"en\">Logic/And</local>")));

			Assert.Equal(new Guid("0f8fad5b-d9cb-469f-a165-70867728950e"), info.Id);
			Assert.Equal("Logic", info.Category);
			Assert.Equal("AND2", info.Name);
			Assert.Equal("And2", info.TypeName);
			Assert.Equal("Логическое И", info.Desc);
			Assert.Equal("Logic/And", info.PalettePath);
		}

		[Fact]
		public void FBCodedTemplateWithoutFieldThrowsRepositoryException()
		{
			const string local = "<local lang=\"en\">x</local>";
			// de-DE matches none of the entries, so every field depends on the exact en fallback.
			Func<XElement, FBCodedTemplateInfo> load = xe => InCulture("de-DE", () => FBCodedTemplateInfo.Load(xe));

			// With only fr offered and no en entry, desc fails, and the message is the bare field
			// name.
			Assert.Equal("desc", Assert.Throws<RepositoryException>(() => load(Template("fb", FBFields, "<local lang=\"fr\">x</local>", local))).Message);
			// en-GB does not count as en, so palettePath fails the same way.
			Assert.Equal("palettePath", Assert.Throws<RepositoryException>(() => load(Template("fb", FBFields, local, "<local lang=\"en-GB\">x</local>"))).Message);
			// With the category, name and type fields absent, loading fails inside with a
			// NullReferenceException, which is wrapped rather than reported by name.
			Assert.IsType<NullReferenceException>(Assert.Throws<RepositoryException>(() => load(Template("fb", "", local, local))).InnerException);
		}

		[Fact]
		public void LNTemplateLoadsWithOptionalRepositoryId()
		{
			var xe = Template("ln", "<lnClass>XCBR</lnClass>", "<local lang=\"en\">Breaker</local>", "<local lang=\"en\">Switchgear</local>");
			var info = InCulture("de-DE", () => LNTemplateInfo.Load(xe));
			// With no repositoryId attribute the id defaults to Guid.Empty instead of failing.
			Assert.Equal(Guid.Empty, info.RepositoryId);
			Assert.Equal("XCBR", info.LNClass);
			Assert.Equal("Breaker", info.Desc);
			Assert.Equal("Switchgear", info.PalettePath);

			var repositoryId = Guid.NewGuid();
			xe.SetAttributeValue("repositoryId", repositoryId);
			Assert.Equal(repositoryId, InCulture("de-DE", () => LNTemplateInfo.Load(xe)).RepositoryId);
		}

		[Fact]
		public void RepositoryInfoSavedLoadsEqual()
		{
			// Location 2 is a value the enum does not name, which checks that Save and Load carry
			// unnamed values.
			var info = new RepositoryInfo(Guid.NewGuid(), BehaviorFlags.None, (RepositoryLocation)2, ReposInterface.Unknown, "CDU", "Devices");
			var xe = new XElement("repository", new XAttribute("stale", "1"), new XElement("old"));
			info.Save(xe);

			// Save must clear the stale attribute and the old child, leaving exactly the six
			// attributes it writes.
			Assert.Equal(6, xe.Attributes().Count());
			Assert.Empty(xe.Elements());
			Assert.Equal(info, RepositoryInfo.Load(xe));
			// This copy differs only in location, which shows that RepositoryInfo equality
			// includes location.
			Assert.NotEqual(new RepositoryInfo(info.Id, BehaviorFlags.None, RepositoryLocation.Unknown, ReposInterface.Unknown, "CDU", "Devices"), RepositoryInfo.Load(xe));

			xe.SetAttributeValue("reposInterface", "Nowhere");
			// An interface name that the enum lacks fails as ArgumentException, wrapped in
			// RepositoryException.
			Assert.IsType<ArgumentException>(Assert.Throws<RepositoryException>(() => RepositoryInfo.Load(xe)).InnerException);
		}

		[Fact]
		public void CduInputDescriptorsSortByName()
		{
			var inputs = new List<CDUInputDescriptor>(CDUInfo.FromFile(ManifestPath).DiscreteInputs);
			inputs.Add(new CDUInputDescriptor());
			// The added descriptor's Name is null and sorts before every named one. The rest sort
			// ordinally, so PosClosed comes before PosOpen.
			inputs.Sort();
			Assert.Equal(new[] { null, "PosClosed", "PosOpen" }, inputs.Select(i => i.Name));
		}

		static Exception RoundTrip(Exception exc)
		{
			var info = new SerializationInfo(exc.GetType(), new FormatterConverter());
			exc.GetObjectData(info, new StreamingContext());
			// Activator's object-array overload binds only public constructors. Each exception
			// therefore needs a public (SerializationInfo, StreamingContext) constructor that
			// restores what GetObjectData stored.
			return (Exception)Activator.CreateInstance(exc.GetType(), info, new StreamingContext());
		}

		[Fact]
		public void ExceptionsCrossSerialization()
		{
			// ProjectItemException is left out here because it is built from a message and an item
			// name, and it is checked separately below.
			var types = typeof(RepositoryException).Assembly.GetTypes().Where(t => typeof(Exception).IsAssignableFrom(t) && t != typeof(ProjectItemException)).ToList();
			Assert.Contains(typeof(WebServiceModelException), types);
			foreach (var type in types)
			{
				// Every other exception type must also offer a public constructor taking just a
				// message.
				var exc = RoundTrip((Exception)Activator.CreateInstance(type, "Broken"));
				Assert.IsType(type, exc);
				Assert.Equal("Broken", exc.Message);
			}

			var item = (ProjectItemException)RoundTrip(new ProjectItemException("Not found", "Item1"));
			Assert.Equal("Item1", item.ItemName);
			// The item name survives serialization, and Message appends it in parentheses to the
			// text given.
			Assert.Equal("Not found (Item1)", item.Message);
		}
	}
}
