// Stand-in for Unity's coroutines and yield instructions: a coroutine steps its IEnumerator
// (nested ones too) once per frame or when what it waits for is done.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float until;
		public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < until - 1e-5f; } }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Phase { Fixed, Update, EndOfFrame }
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		readonly IEnumerator first;
		object waitingFor;
		float resumeAt;
		Phase phase;
		int steppedFrame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner; this.methodName = methodName; first = routine;
			stack.Push(routine);
		}
		internal bool Holds(IEnumerator routine) { return first == routine || stack.Contains(routine); }

		internal bool Ready(Phase now)
		{
			if (phase != now) return false;
			if (now == Phase.Update && steppedFrame == Engine.frameCount) return false;
			if (waitingFor is WaitForSeconds) return Time.time + 1e-5f >= resumeAt;
			if (waitingFor is Coroutine) return ((Coroutine)waitingFor).done;
			if (waitingFor is CustomYieldInstruction) return !((CustomYieldInstruction)waitingFor).keepWaiting;
			if (waitingFor is AsyncOperation) return ((AsyncOperation)waitingFor).isDone;
			return true;
		}

		internal void Step()
		{
			steppedFrame = Engine.frameCount;
			while (!done)
			{
				IEnumerator e = stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { Engine.LogException(ex); done = true; return; }
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0) { done = true; return; }
					continue;
				}
				object cur = e.Current;
				if (cur is IEnumerator && !(cur is CustomYieldInstruction)) { stack.Push((IEnumerator)cur); continue; }
				waitingFor = cur;
				phase = cur is WaitForFixedUpdate ? Phase.Fixed : cur is WaitForEndOfFrame ? Phase.EndOfFrame : Phase.Update;
				if (cur is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)cur).seconds;
				return;
			}
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>A scene load takes this long (real time) before it may activate.</summary>
		internal const float LoadTime = 0.5f;
		internal string scene;
		internal float startTime;
		internal bool loaded;
		public bool allowSceneActivation { get; set; } = true;
		public bool isDone { get { return scene == null || loaded; } }
		/// <summary>
		/// Progress here is made up from real time since startTime rather than a real load as in
		/// Unity: it rises in a straight line to 0.9 over LoadTime and becomes 1 only once isDone.
		/// For example, 0.25 s in, it reads 0.9 * 0.25 / 0.5 = 0.45.
		/// </summary>
		public float progress { get { return isDone ? 1f : Mathf.Min(0.9f, 0.9f * (Time.realtimeSinceStartup - startTime) / LoadTime); } }
		public int priority { get; set; }
	}
}
