// Plain stand-in for Steam and its Steamworks API: no Steam client runs here; state is kept in memory.
// Session, licence and the callback queue that RunCallbacks delivers.
using System;
using System.Collections.Generic;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace Steamworks
{
	public static class SteamAPI
	{
		// The licence: only the test assembly may set it. Without it Init answers false, as with no
		// Steam client running or the game not owned.
		internal static bool owned;
		internal static bool initialized;
		internal static AppId_t appId;
		internal static SteamAPIWarningMessageHook_t hook;
		// Set only by a test: the game was not started through Steam, which starts it again.
		internal static bool relaunch;

		static readonly Queue<Action> pending = new Queue<Action>();
		static readonly List<object> listeners = new List<object>();
		static ulong lastCall;

		public static bool RestartAppIfNecessary(AppId_t unOwnAppID)
		{
			appId = unOwnAppID;
			return relaunch;
		}

		public static bool Init()
		{
			if (!owned)
			{
				return false;
			}
			initialized = true;
			return true;
		}

		public static void Shutdown()
		{
			initialized = false;
			hook = null;
			pending.Clear();
		}

		// Delivers, in order, what was queued before this call; anything a handler queues waits for
		// the next call.
		public static void RunCallbacks()
		{
			for (int n = pending.Count; n > 0 && initialized && pending.Count > 0; n--)
			{
				pending.Dequeue()();
			}
		}

		// Test hook: puts back every piece of the stand-in's static state.
		internal static void Reset()
		{
			owned = false;
			relaunch = false;
			initialized = false;
			appId = default(AppId_t);
			hook = null;
			pending.Clear();
			listeners.Clear();
			lastCall = 0;
			SteamUserStats.Clear();
			SteamRemoteStorage.Clear();
		}

		internal static void Listen(object listener)
		{
			listeners.Add(listener);
		}

		// Queues a callback for every Callback<T> registered when it is delivered.
		internal static void Post<T>(T data)
		{
			pending.Enqueue(() =>
			{
				foreach (object o in listeners.ToArray())
				{
					Callback<T> c = o as Callback<T>;
					if (c != null)
					{
						Deliver(() => c.handler(data));
					}
				}
			});
		}

		// Queues the result of a new API call for the CallResult<T> still bound to it.
		internal static SteamAPICall_t PostResult<T>(T data)
		{
			SteamAPICall_t call = new SteamAPICall_t { m_SteamAPICall = ++lastCall };
			pending.Enqueue(() =>
			{
				foreach (object o in listeners.ToArray())
				{
					CallResult<T> r = o as CallResult<T>;
					if (r != null && r.call.m_SteamAPICall == call.m_SteamAPICall)
					{
						r.call = default(SteamAPICall_t);
						Deliver(() => r.handler(data, false));
					}
				}
			});
			return call;
		}

		static void Deliver(Action handler)
		{
			try
			{
				handler();
			}
			catch (Exception e)
			{
				CallbackDispatcher.ExceptionHandler(e);
			}
		}
	}

	public sealed class Callback<T>
	{
		internal readonly Action<T> handler;

		Callback(Action<T> handler)
		{
			this.handler = handler;
		}

		public static Callback<T> Create(Action<T> handler)
		{
			Callback<T> c = new Callback<T>(handler);
			SteamAPI.Listen(c);
			return c;
		}
	}

	public sealed class CallResult<T>
	{
		internal readonly Action<T, bool> handler;
		internal SteamAPICall_t call;

		CallResult(Action<T, bool> handler)
		{
			this.handler = handler;
		}

		public static CallResult<T> Create(Action<T, bool> handler)
		{
			CallResult<T> r = new CallResult<T>(handler);
			SteamAPI.Listen(r);
			return r;
		}

		// Binds this to one call; a later Set drops the result of the earlier call.
		public void Set(SteamAPICall_t hAPICall)
		{
			call = hAPICall;
		}
	}
}
