/*
 * Runs periodic and one-shot callbacks for views, view models, services and models, checked every
 * frame in Update against TimeProvider time. Two interfaces guard subscription. ITimersService
 * accepts only callbacks whose target is a view, view model or service, while IModelTimersService
 * rejects view and view-model targets. Release never removes tasks directly; it flags them
 * Removed, Update skips flagged tasks and purges them after its pass, and so a callback may
 * release tasks while Update is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.GameData.Models;
using UWP;

namespace Assets.Scripts.Gui.CrossPromo
{
	[CreateMonoObject("TimersService", true)]
	class TimersService : ServiceBaseMonoBehaviour, ITimersService, IModelTimersService
	{
		internal class TimerTask
		{
			/// <summary>
			/// A task fires once the current time is strictly past StartTime plus Interval.
			/// </summary>
			public double TickTime { get { return StartTime + Interval; } }
			public bool Once;
			public double StartTime;
			public double Interval;
			public Action Method;
			public bool Removed;
			public override string ToString()
			{
				var text = Method.Target + "=>" + UWPWrapper.Method(Method) + " " + Interval + " " + TickTime;
			    var removed = Removed ? "REMOVED " : string.Empty;
			    return removed + text;
			}
		}

		List<TimerTask> _tasks = new List<TimerTask>();

		/// <summary>
		/// Only single-target delegates are accepted, because release matches on the delegate or on
		/// its Target. A static method has a null Target and is rejected here.
		/// </summary>
		void ITimersService.Subscribe(double interval, Action method, bool once)
		{
			if (method.GetInvocationList().Length > 1)
				throw new ArgumentException("Multicast delegates are prohibited!");
			if (!(method.Target is IView || method.Target is IViewModel || method.Target is IServiceBase))
				throw new ArgumentException("Method should be owned by IView, IViewModel");
			AddTask(interval, method, once);	

		}

		/// <summary>
		/// With a null method, every task whose target is this view model is flagged. Otherwise
		/// only tasks holding an equal delegate are flagged, whatever their target.
		/// </summary>
		void ITimersService.TryRelease(IViewModel viewModel, Action method)
		{
			if (method == null)
			{
				TryReleaseObject(viewModel);
			}
			else
			{
				TryReleaseTask(method);
			}
		}

		void ITimersService.TryRelease(IView view)
		{
			TryReleaseObject(view);
		}

		void IModelTimersService.Subscribe(double interval, Action method, bool once)
		{
			if (method.GetInvocationList().Length > 1)
				throw new ArgumentException("Multicast delegates are prohibited!");
			// Static methods pass this check because their Target is null.
			if (method.Target is IView || method.Target is IViewModel)
				throw new ArgumentException("ITimersService should be used");
			AddTask(interval, method, once);
		}

		void IModelTimersService.TryRelease(object target)
		{
			TryReleaseObject(target);
		}

		void IModelTimersService.TryRelease(Action method)
		{
			TryReleaseTask(method);
		}

		private void AddTask(double interval, Action method, bool once)
		{
			var task = new TimerTask
			{
				Method = method,
				Interval = interval,
				Once = once,
				StartTime = TimeProvider.Instance.GetTime()
			};
			_tasks.Add(task);
			SortTasks();
		}

		private void SortTasks()
		{
			// The negated comparison sorts by descending tick time, so the task due last comes
			// first.
			_tasks.Sort((a, b) => -a.TickTime.CompareTo(b.TickTime));
		}

		private void TryReleaseTask(Action method)
		{
			foreach (var task in _tasks.Where(p => p.Method == method))
			{
				task.Removed = true;
			}
		}

		private void TryReleaseObject(object obj)
		{
			foreach (var task in _tasks.Where(p => ReferenceEquals(p.Method.Target, obj)))
			{
				task.Removed = true;
			}
		}

		void Update()
		{
			if (_tasks.Count == 0)
				return;

			var currentTime = TimeProvider.Instance.GetTime();
			// The loop walks a copy because callbacks may subscribe, and a repeating task re-sorts
			// the list, while the loop is running.
			foreach (var task in _tasks.ToList())
			{
				if (task.Removed || currentTime <= task.TickTime) continue;
				
				try
				{
					task.Method();
				}
				finally
				{
					// The finally block runs even when the callback throws, so a one-shot task is
					// still flagged and a repeating one is still rescheduled. Repeating tasks
					// restart from the current time, not from the previous tick: with interval 500
					// and start 0, a task handled at 510 next fires after 1010.
					if (task.Once)
					{
						task.Removed = true;
					}
					else
					{
						task.StartTime = currentTime;
						SortTasks();
					}
				}
			}
			_tasks.RemoveAll(p => p.Removed);
		}
	}
}
