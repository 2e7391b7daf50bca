using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZennoVik.Component
{
	/// <summary>
	/// Key-up handlers registered by components (Root.keyEventManager). Each frame a key that
	/// went up goes to the latest live registration first (owner not destroyed and active in the
	/// hierarchy); a handler returning true stops it there, false passes it on to the earlier
	/// ones. Registrations end with their owner.
	/// </summary>
	public class KeyEventManager : MonoBehaviour
	{
		class Registration
		{
			public MonoBehaviour owner;
			public KeyCode key;
			public Func<bool> handler;
		}

		readonly List<Registration> registrations = new List<Registration>();

		public void RegisterKeyUpEvent(MonoBehaviour owner, KeyCode key, Func<bool> handler)
		{
			registrations.Add(new Registration { owner = owner, key = key, handler = handler });
		}

		void Update()
		{
			registrations.RemoveAll(r => r.owner == null);
			List<KeyCode> keys = new List<KeyCode>();
			foreach (Registration registration in registrations)
			{
				if (!keys.Contains(registration.key))
				{
					keys.Add(registration.key);
				}
			}
			foreach (KeyCode key in keys)
			{
				if (Input.GetKeyUp(key))
				{
					Dispatch(key);
				}
			}
		}

		void Dispatch(KeyCode key)
		{
			Registration[] latestFirst = registrations.ToArray();
			Array.Reverse(latestFirst);
			foreach (Registration registration in latestFirst)
			{
				if (registration.key != key || registration.handler == null || registration.owner == null || !registration.owner.gameObject.activeInHierarchy)
				{
					continue;
				}
				bool handled;
				try
				{
					handled = registration.handler();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					handled = true;
				}
				if (handled)
				{
					return;
				}
			}
		}
	}
}
