// Stand-in for the Unity engine: art placeholders, sound, animation, physics, asset bundles and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Blank placeholders for art: only the name is kept.</summary>
	public class AudioClip : Object
	{
		/// <summary>A blank placeholder holds no sound.</summary>
		public float length { get { return 0f; } }
	}
	public class Texture : Object { }
	public class RuntimeAnimatorController : Object { }

	public class AudioSource : Behaviour
	{
		/// <summary>Every clip is taken to last this long.</summary>
		public const float ClipLength = 1f;
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		private float endTime = -1;

		public bool isPlaying { get { return loop ? endTime >= 0 : Time.time < endTime; } }
		public void Play() { PlayDelayed(0); }
		/// <summary>Prints what plays: the clip, the volume and the delay.</summary>
		public void PlayDelayed(float delay)
		{
			Console.WriteLine(string.Format("Sound: {0} volume {1:0.##} delay {2:0.##}", clip != null ? clip.name : "(none)", volume, delay));
			endTime = Time.time + delay + ClipLength;
		}
		public void Stop() { endTime = -1; }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	/// <summary>Keeps the state set by CrossFade; it goes back to "Idle" when a clip's length has passed.</summary>
	public class Animator : Behaviour
	{
		public const float ClipLength = 1f;
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		private string state = "Idle";
		private float stateTime;

		public static int StringToHash(string name) { int h = 17; foreach (char c in name) h = h * 31 + c; return h; }
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void Play(string stateName) { state = stateName; stateTime = Time.time; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			if (state != "Idle" && (Time.time - stateTime) * speed >= ClipLength) state = "Idle";
			return new AnimatorStateInfo { state = state };
		}
		/// <summary>A blend parameter moves only the animation, which the stand-in does not play.</summary>
		public void SetFloat(int id, float value) { }
	}

	public enum ForceMode { Force, Impulse }

	/// <summary>Keeps a velocity that moves the object every frame; no gravity or collisions.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public float mass = 1;
		/// <summary>An impulse changes the velocity at once, a force over this frame; both are divided by the mass.</summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += (mode == ForceMode.Impulse ? force : force * Time.deltaTime) * (1 / mass); }
	}

	public class Collider : Behaviour { }

	public class AssetBundle : Object
	{
		internal byte[] bytes;
		/// <summary>A non-empty bundle holds a blank Texture; an empty one holds nothing.</summary>
		public Object mainAsset { get { return bytes != null && bytes.Length > 0 ? new Texture { name = name } : null; } }
		public void Unload(bool unloadAllLoadedObjects) { bytes = null; }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
	}

	/// <summary>file:// is read from disk, http(s):// fetched for real. The setting WWW_REDIRECT
	/// ("prefix=replacement;prefix=replacement") rewrites an address first.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task task;
		byte[] data;
		string err;

		public string url { get; private set; }
		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Debug.Log("WWW: " + url + (form == null ? "" : " " + string.Join("&", form.fields.Select(f => f.Key + "=" + f.Value))));
			string address = Redirect(url);
			if (address.StartsWith("file://"))
			{
				string path = address.Substring("file://".Length);
				if (File.Exists(path)) data = File.ReadAllBytes(path); else err = "Couldn't open file " + path;
				task = Task.CompletedTask;
			}
			else
			{
				task = Fetch(address, form);
			}
		}

		async Task Fetch(string address, WWWForm form)
		{
			try
			{
				HttpResponseMessage res = form == null ? await client.GetAsync(address)
					: await client.PostAsync(address, new FormUrlEncodedContent(form.fields));
				if (!res.IsSuccessStatusCode) err = (int)res.StatusCode + " " + res.ReasonPhrase;
				else data = await res.Content.ReadAsByteArrayAsync();
			}
			catch (Exception e) { err = e.Message; }
		}

		static string Redirect(string url)
		{
			string rules = Environment.GetEnvironmentVariable("WWW_REDIRECT") ?? "";
			foreach (var rule in rules.Split(';').Where(r => r.Contains("=")))
			{
				int i = rule.IndexOf('=');
				if (url.StartsWith(rule.Substring(0, i))) return rule.Substring(i + 1) + url.Substring(i);
			}
			return url;
		}

		public override bool keepWaiting { get { return !task.IsCompleted; } }
		public string error { get { task.Wait(); return err; } }
		public byte[] bytes { get { task.Wait(); return data; } }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public AssetBundle assetBundle { get { return error == null ? new AssetBundle { bytes = bytes, name = Path.GetFileNameWithoutExtension(url) } : null; } }
		public void Dispose() { }
	}
}
