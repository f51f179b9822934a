// Stand-in for the Xceed Zip and FileSystem libraries, which no registry serves. It can verify no
// licence key, so, as a licence server's stand-in does, it refuses every one: each archive call
// throws a LicenseException. No key is made for it.
using System;
using System.ComponentModel;
using System.IO;

namespace Xceed.FileSystem
{
	public sealed class Licenser
	{
		public static string LicenseKey;

		private Licenser()
		{
		}

		internal static void Refuse(Type type)
		{
			throw new LicenseException(type, null, "The Xceed licence key was refused: this stand-in can verify no key.");
		}
	}

	public abstract class AbstractFile
	{
		public Stream OpenWrite(bool overwrite)
		{
			Licenser.Refuse(GetType());
			return null;
		}
	}

	public class StreamFile : AbstractFile
	{
		public StreamFile(Stream stream)
		{
			Licenser.Refuse(typeof(StreamFile));
		}
	}
}

namespace Xceed.Zip
{
	using Xceed.FileSystem;

	public sealed class Licenser
	{
		public static string LicenseKey;

		private Licenser()
		{
		}
	}

	public class ZipArchive
	{
		public ZipArchive(AbstractFile zipFile)
		{
			Xceed.FileSystem.Licenser.Refuse(typeof(ZipArchive));
		}

		public AbstractFile CreateFile(string name, bool overwrite)
		{
			Xceed.FileSystem.Licenser.Refuse(typeof(ZipArchive));
			return null;
		}
	}
}
