// Stand-in for the OCR engine's COM server (not available here; under Mono there is no COM
// activation at all). CActivationContext.CoCreateInstance hands the wrapper these objects off
// Windows. Each engine object is a plain class of StandInEngine.cs seen through a proxy of the
// engine interface the wrapper asks for: a call runs the member of the same name and parameter
// count (properties through their get_/set_ accessors); a member the stand-in does not have is
// refused as unlicensed (CLASS_E_NOTLICENSED), as its other licensed members are, and an error
// the member meets leaves as a COMException with its HRESULT (an argument error as E_INVALIDARG, a
// missing folder as COR_E_FILENOTFOUND). The objects are connection point containers, so the
// wrapper's events connect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace DormeTra.RendaVan
{
	internal class StandInProxy : RealProxy, IRemotingTypeInfo
	{
		internal const int E_NOTIMPL = unchecked((int)0x80004001);
		internal readonly object Target;
		readonly Type type;

		StandInProxy(object target, Type type) : base(type)
		{
			Target = target;
			this.type = type;
		}

		public string TypeName { get { return type.FullName; } set { } }

		public bool CanCastTo(Type fromType, object o)
		{
			return fromType.IsAssignableFrom(type) || fromType.IsInstanceOfType(Target);
		}

		/// <summary>The object as the interface t, if it is an engine object not yet seen as one.</summary>
		internal static object Wrap(object o, Type t)
		{
			return o == null || !t.IsInterface || t.IsInstanceOfType(o) ? o : new StandInProxy(o, t).GetTransparentProxy();
		}

		internal static T Wrap<T>(object o)
		{
			return (T)Wrap(o, typeof(T));
		}

		internal static object Unwrap(object o)
		{
			StandInProxy proxy = o != null && RemotingServices.IsTransparentProxy(o) ? RemotingServices.GetRealProxy(o) as StandInProxy : null;
			return proxy == null ? o : proxy.Target;
		}

		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage call = (IMethodCallMessage)msg;
			object[] args = call.Args.Select(a => a == Missing.Value ? null : Unwrap(a)).ToArray();
			MethodInfo target = Target.GetType().GetMethods().FirstOrDefault(m => m.Name == call.MethodName && m.GetParameters().Length == args.Length);
			if (target == null)
				return new ReturnMessage(StandInEngine.NotLicensed(), call);
			object result;
			try
			{
				result = target.Invoke(Target, args);
			}
			catch (TargetInvocationException e)
			{
				Exception error = e.InnerException;
				return new ReturnMessage(error as COMException ?? new COMException(error.Message, error is ArgumentException ? (int)RECERR.E_INVALIDARG
					: error is System.IO.DirectoryNotFoundException ? (int)RECERR.COR_E_FILENOTFOUND : error.HResult), call);
			}
			MethodInfo method = (MethodInfo)call.MethodBase;
			ParameterInfo[] parameters = method.GetParameters();
			for (int i = 0; i < args.Length; i++)
				if (parameters[i].ParameterType.IsByRef)
					args[i] = Wrap(args[i], parameters[i].ParameterType.GetElementType());
			return new ReturnMessage(Wrap(result, method.ReturnType), args, args.Length, call.LogicalCallContext, call);
		}
	}

	/// <summary>
	/// Base of the engine objects: their connection points, keyed by event interface.
	/// </summary>
	internal class StandInObject : IConnectionPointContainer
	{
		readonly Dictionary<Guid, ConnectionPoint> points = new Dictionary<Guid, ConnectionPoint>();

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			ConnectionPoint point;
			if (!points.TryGetValue(riid, out point))
				points[riid] = point = new ConnectionPoint(this, riid);
			ppCP = point;
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new COMException("EnumConnectionPoints is not available in the stand-in engine.", StandInProxy.E_NOTIMPL);
		}

		/// <summary>Calls each connected sink of the event interface T.</summary>
		internal void Fire<T>(Action<T> call)
		{
			ConnectionPoint point;
			if (points.TryGetValue(typeof(T).GUID, out point))
				foreach (object sink in point.Sinks.Values.ToList())
					call((T)sink);
		}

		class ConnectionPoint : IConnectionPoint
		{
			internal readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
			readonly IConnectionPointContainer container;
			readonly Guid iid;
			int next = 1;

			internal ConnectionPoint(IConnectionPointContainer container, Guid iid)
			{
				this.container = container;
				this.iid = iid;
			}

			public void Advise(object pUnkSink, out int pdwCookie)
			{
				Sinks[pdwCookie = next++] = pUnkSink;
			}

			public void Unadvise(int dwCookie)
			{
				Sinks.Remove(dwCookie);
			}

			public void GetConnectionInterface(out Guid pIID) { pIID = iid; }
			public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = container; }

			public void EnumConnections(out IEnumConnections ppEnum)
			{
				throw new COMException("EnumConnections is not available in the stand-in engine.", StandInProxy.E_NOTIMPL);
			}
		}
	}
}
