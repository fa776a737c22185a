/*
 * Routes notifications by name to the components registered for that name. AddObserver files a
 * component under a name. PostNotification wraps sender, name and data in a Notification and
 * passes it through SendMessage to the same-named method of each component filed there.
 * DefaultCenter creates one center on first use and returns it afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter {

	private static NotificationCenter defaultCenter;
	private Dictionary<string, List<Component>> observadores = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter(){
		if(defaultCenter == null)
			defaultCenter = new NotificationCenter();
		return defaultCenter;
	}//...END DefaultCenter()

	public void AddObserver(Component observer, string name){
		if(!observadores.ContainsKey(name))
			observadores[name] = new List<Component>();
		// A component added twice under one name is listed twice and receives each notification
		// twice.
		observadores[name].Add(observer);
	}//...END AddObserver()

	public void PostNotification(Component sender, string name){
		PostNotification(sender, name, null);
	}

	// Each observer of that name gets the notification in its method of that name.
	public void PostNotification(Component sender, string name, object data){
		// A name that no one registered is dropped before any Notification is built.
		if(!observadores.ContainsKey(name))
			return;
		Notification notification = new Notification(sender, name, data);
		foreach(Component observer in observadores[name])
			observer.SendMessage(name, notification);
	}//...END PostNotification()
}

public class Notification {

	public Component sender;
	public string name;
	public object data;

	public Notification(Component sender, string name, object data){
		this.sender = sender;
		this.name = name;
		this.data = data;
	}
}
