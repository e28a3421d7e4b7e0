/*
 * Small event hub: MVC holds models and views by name and maps event names to controller types.
 * SendEvent first creates and runs a fresh controller for the event, if one is mapped, then hands
 * the event to each registered view whose AttentionEvents list contains it. Models, views,
 * controllers and the ApplicationBase singleton all reach the hub through thin protected helpers.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public abstract class ApplicationBase<T> : Singleton<T> where T : MonoBehaviour
{
	protected void RegisterController (string eventName, Type controllerType)
	{
		MVC.RegisterController (eventName, controllerType);
	}

	protected void SendEvent (string eventName, object data = null)
	{
		MVC.SendEvent (eventName, data);
	}
}

public abstract class Controller
{
	public abstract void Execute (object data);


	protected T GetModel<T> () where T : Model
	{
		return MVC.GetModel<T> ();
	}

	protected T GetView<T> () where T : View
	{
		return MVC.GetView<T> ();
	}

	protected void RegisterModel (Model model)
	{
		MVC.RegisterModel (model);
	}

	protected void RegisterView (View view)
	{
		MVC.RegisterView (view);
	}

	protected void RegisterController (string eventName, Type controllerType)
	{
		MVC.RegisterController (eventName, controllerType);
	}


}

public abstract class Model
{
	public abstract string Name { get; }

	protected void SendEvent (string eventName, object data = null)
	{
		MVC.SendEvent (eventName, data);
	}

}

public static class MVC
{
	public static Dictionary<string, Model> Models = new Dictionary<string, Model> ();
	public static Dictionary<string, View> Views = new Dictionary<string, View> ();
	public static Dictionary<string, Type> CommandMap = new Dictionary<string, Type> ();

	public static void RegisterModel (Model model)
	{
		// A second model with the same Name replaces the first.
		Models [model.Name] = model;
	}

	public static void RegisterView (View view)
	{
		
		if (Views.ContainsKey (view.Name)) {
			Views.Remove (view.Name);
		}

		// RegisterEvents runs before the view is stored and is where a view fills AttentionEvents;
		// a view that leaves the list empty never receives events.
		view.RegisterEvents ();
		Views [view.Name] = view;
	}

	public static void RegisterController (string eventName, Type controllerType)
	{
		CommandMap [eventName] = controllerType;
	}

	public static T GetModel<T> () where T : Model
	{

		// Linear scan over all models; the first whose runtime type is T or derives from it wins,
		// and with several matches Dictionary order decides which.
		foreach (var item in Models.Values) {
			if (item as T != null) {
				return item as T;
			}
		}


		return null;

	}

	public static T GetView<T> () where T : View
	{
		
		// Same scan as GetModel, over registered views.
		foreach (var item in Views.Values) {
			if (item as T != null) {
				return item as T;
			}
		}


		return null;
	}

	public static void SendEvent (string eventName, object data = null)
	{
		//通知controller
		if (CommandMap.ContainsKey (eventName)) {
			Type commandType = CommandMap [eventName];
			// A new controller is built for every event, so controllers keep no state between
			// events. The type needs a public parameterless constructor, and a type that is not a
			// Controller makes the cast yield null and Execute throw.
			var command = Activator.CreateInstance (commandType) as Controller;
			command.Execute (data);
		}
		//通知view
		foreach (var item in Views.Values) {
			if (item.AttentionEvents.Contains (eventName)) {
				item.HandleEvent (eventName, data);
			}
		}


	}
}


public abstract class View : MonoBehaviour
{
	[HideInInspector]
	public
	List<string> AttentionEvents = new List<string> ();

	public abstract string Name { get; }

	public virtual void RegisterEvents ()
	{
	}

	public virtual void UnRegisterEvents ()
	{
	}


	protected T GetModel<T> () where T : Model
	{
		return MVC.GetModel<T> ();
	}

	protected void SendEvent (string eventName, object data = null)
	{
		MVC.SendEvent (eventName, data);
	}

	public abstract void HandleEvent (string eventName, object data);

}
