using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// A file the game's server keeps (e.g. a settings file); DownloadContent fetches it from its
	/// url and keeps it under "content".
	/// </summary>
	[Serializable]
	public class FileHandler : Resource
	{
		public FileHandler() : base()
		{
		}

		[JsonIgnore]
		public override string TypeInFilter
		{
			get
			{
				return "File";
			}
		}

		/// <summary>
		/// Percentage of the content downloaded: 100 once DownloadContent has it.
		/// </summary>
		[JsonIgnore]
		public int DownloadProgress { get; private set; }

		/// <summary>
		/// DownloadProgress is already 100 when callback runs.
		/// </summary>
		public void DownloadContent(Action callback, Action<Exception> error)
		{
			string content;
			try
			{
				content = Services.Backend.Download(getValueOrDefault<string>("url"));
			}
			catch (BaseException e)
			{
				error(e);
				return;
			}
			setValue("content", content);
			DownloadProgress = 100;
			callback();
		}
	}
}
