// Stand-in for the UniRx library (not UniRx itself): the operators the game's scripts call, handed
// on to System.Reactive, with coroutines and frames run by a hidden runner object and time kept on
// the game's clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using UnityEngine;
using UnityEngine.UI;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
	[Serializable]
	public struct Unit
	{
		public static readonly Unit Default = new Unit ();
	}

	public interface IConnectableObservable<T> : IObservable<T>
	{
		IDisposable Connect ();
	}

	class Connectable<T> : IConnectableObservable<T>
	{
		internal readonly System.Reactive.Subjects.IConnectableObservable<T> inner;
		public Connectable (System.Reactive.Subjects.IConnectableObservable<T> inner) { this.inner = inner; }
		public IDisposable Connect () { return inner.Connect (); }
		public IDisposable Subscribe (IObserver<T> observer) { return inner.Subscribe (observer); }
	}

	// The hidden object that runs FromCoroutine's coroutines, sends EveryUpdate and moves the
	// operators' clock on with the game's.
	class MainThreadDispatcher : MonoBehaviour
	{
		static MainThreadDispatcher instance;
		static World world;
		internal static HistoricalScheduler clock = new HistoricalScheduler ();
		internal event Action<long> update;
		long frame;

		internal static MainThreadDispatcher Instance {
			get {
				if (!instance || world != World.Current) {
					world = World.Current;
					clock = new HistoricalScheduler ();
					var go = new GameObject ("MainThreadDispatcher");
					DontDestroyOnLoad (go);
					instance = go.AddComponent<MainThreadDispatcher> ();
				}
				return instance;
			}
		}

		internal static IScheduler Clock {
			get {
				Instance.CatchUp ();
				return clock;
			}
		}

		void CatchUp ()
		{
			DateTimeOffset now = DateTimeOffset.UnixEpoch.AddSeconds (Time.time);
			if (now > clock.Now) clock.AdvanceTo (now);
		}

		void Update ()
		{
			Action<long> handlers = update;
			if (handlers != null) handlers (frame++);
			CatchUp ();
		}
	}

	public static class Observable
	{
		/// <summary>
		/// All subscribers share one frame count, counted from when the runner was made. In UniRx,
		/// each EveryUpdate subscription counts from 0.
		/// </summary>
		public static IObservable<long> EveryUpdate ()
		{
			return Rx.Create<long> (observer => {
				MainThreadDispatcher runner = MainThreadDispatcher.Instance;
				Action<long> onNext = observer.OnNext;
				runner.update += onNext;
				return Disposable.Create (() => runner.update -= onNext);
			});
		}

		public static IObservable<Unit> FromCoroutine (Func<IEnumerator> coroutine)
		{
			return Rx.Create<Unit> (observer => {
				MainThreadDispatcher runner = MainThreadDispatcher.Instance;
				Coroutine running = runner.StartCoroutine (Wrap (coroutine (), observer));
				return Disposable.Create (() => { if (runner) runner.StopCoroutine (running); });
			});
		}

		static IEnumerator Wrap (IEnumerator routine, IObserver<Unit> observer)
		{
			yield return routine;
			observer.OnNext (Unit.Default);
			observer.OnCompleted ();
		}

		public static IObservable<Unit> SelectMany<T> (this IObservable<T> source, Func<IEnumerator> coroutine)
		{
			return Rx.SelectMany (source, _ => FromCoroutine (coroutine));
		}

		public static IObservable<Unit> SelectMany<T> (this IObservable<T> source, IEnumerator coroutine)
		{
			return SelectMany (source, () => coroutine);
		}

		public static IObservable<TR> SelectMany<T, TR> (this IObservable<T> source, IObservable<TR> other)
		{
			return Rx.SelectMany (source, _ => other);
		}

		public static IObservable<T> Where<T> (this IObservable<T> source, Func<T, bool> predicate)
		{
			return Rx.Where (source, predicate);
		}

		public static IObservable<IList<T>> Buffer<T, TWindowBoundary> (this IObservable<T> source, IObservable<TWindowBoundary> windowBoundaries)
		{
			return Rx.Buffer (source, windowBoundaries);
		}

		public static IObservable<T> Throttle<T> (this IObservable<T> source, TimeSpan dueTime)
		{
			return Rx.Throttle (source, dueTime, MainThreadDispatcher.Clock);
		}

		public static IConnectableObservable<T> Publish<T> (this IObservable<T> source)
		{
			return new Connectable<T> (Rx.Publish (source));
		}

		public static IObservable<T> RefCount<T> (this IConnectableObservable<T> source)
		{
			// Works only on the Connectable returned by this stub's Publish; any other
			// IConnectableObservable throws InvalidCastException, unlike UniRx's RefCount.
			return Rx.RefCount (((Connectable<T>)source).inner);
		}

		public static IDisposable Subscribe<T> (this IObservable<T> source)
		{
			return source.Subscribe (new Observer<T> (_ => { }));
		}

		public static IDisposable Subscribe<T> (this IObservable<T> source, Action<T> onNext)
		{
			return source.Subscribe (new Observer<T> (onNext));
		}

		class Observer<T> : IObserver<T>
		{
			readonly Action<T> onNext;
			public Observer (Action<T> onNext) { this.onNext = onNext; }
			public void OnNext (T value) { onNext (value); }
			public void OnError (Exception error) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (error).Throw (); }
			public void OnCompleted () { }
		}
	}

	public static class UnityUIComponentExtensions
	{
		public static IObservable<Unit> OnClickAsObservable (this Button button)
		{
			return Rx.Create<Unit> (observer => {
				button.onClick.AddListener (() => observer.OnNext (Unit.Default));
				// Disposing the subscription leaves the listener on the button in this stub,
				// unlike UniRx, which removes it.
				return Disposable.Empty;
			});
		}
	}
}

namespace UniRx.Triggers
{
	// The scripts import this namespace and call nothing in it.
	static class ObservableTriggerExtensions { }
}
