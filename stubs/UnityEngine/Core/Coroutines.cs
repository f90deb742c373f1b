// Stand-in for the engine's coroutine types (YieldInstruction, CustomYieldInstruction, AsyncOperation,
// Coroutine, WaitForSeconds, WaitUntil, WaitWhile) and the scheduler that EngineLoop runs after Update.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class YieldInstruction {
	}

	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() {
		}
	}

	public class AsyncOperation : YieldInstruction {
		// Set by whatever runs the operation (it may be another thread).
		internal volatile bool m_IsDone;

		public virtual bool isDone { get { return m_IsDone; } }
		public virtual float progress { get { return m_IsDone ? 1 : 0; } }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal float resumeAt;
		internal int lastStep = -1;
		internal bool done;

		internal Coroutine() {
		}
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float m_Seconds;

		public WaitForSeconds(float seconds) {
			m_Seconds = seconds;
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction {
		Func<bool> m_Predicate;

		public WaitUntil(Func<bool> predicate) {
			m_Predicate = predicate;
		}

		public override bool keepWaiting { get { return !m_Predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction {
		Func<bool> m_Predicate;

		public WaitWhile(Func<bool> predicate) {
			m_Predicate = predicate;
		}

		public override bool keepWaiting { get { return m_Predicate(); } }
	}

	// Runs every coroutine as the engine does: to its first yield when started, then once a frame after
	// Update while what it waits for is over. A yielded IEnumerator (CustomYieldInstruction too) runs nested;
	// the coroutine that yielded it goes on no sooner than the next frame, even when it is over at once.
	internal static class Coroutines {
		static List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.stack.Push(routine);
			owner.coroutines.Add(c);
			running.Add(c);
			Step(c);
			return c;
		}

		internal static void Stop(Coroutine c) {
			c.done = true;
			running.Remove(c);
			if (c.owner != null) {
				c.owner.coroutines.Remove(c);
			}
		}

		internal static void RunFrame() {
			foreach (Coroutine c in running.ToArray()) {
				if (c.done || c.lastStep == Time.frameCount) {
					continue;
				}
				if (Ready(c)) {
					Step(c);
				}
			}
		}

		static bool Ready(Coroutine c) {
			object w = c.waitFor;
			if (w is WaitForSeconds) {
				return Time.time >= c.resumeAt;
			}
			if (w is Coroutine) {
				return ((Coroutine)w).done;
			}
			if (w is AsyncOperation) {
				return ((AsyncOperation)w).isDone;
			}
			return true;
		}

		static void Step(Coroutine c) {
			c.lastStep = Time.frameCount;
			c.waitFor = null;
			int nestedHere = 0;
			while (!c.done) {
				IEnumerator top = c.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					Stop(c);
					return;
				}
				if (!more) {
					c.stack.Pop();
					if (c.stack.Count == 0) {
						Stop(c);
						return;
					}
					if (nestedHere > 0) {
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) {
					c.stack.Push((IEnumerator)y);
					nestedHere++;
					continue;
				}
				c.waitFor = y;
				if (y is WaitForSeconds) {
					c.resumeAt = Time.time + ((WaitForSeconds)y).m_Seconds;
				}
				return;
			}
		}

		internal static void Reset() {
			running.Clear();
		}
	}
}
