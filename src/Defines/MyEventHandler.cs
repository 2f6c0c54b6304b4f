/// <summary>
/// Listeners of CEventManager events, by the number of values the event carries.
/// </summary>
public delegate void MyEventHandler();
/// <summary>
/// The in modifiers make each parameter contravariant, so for reference types a handler taking
/// object can stand where one taking string is expected.
/// </summary>
public delegate void MyEventHandler<in T1>(T1 arg1);
public delegate void MyEventHandler<in T1, in T2>(T1 arg1, T2 arg2);
public delegate void MyEventHandler<in T1, in T2, in T3>(T1 arg1, T2 arg2, T3 arg3);
public delegate void MyEventHandler<in T1, in T2, in T3, in T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);
public delegate void MyEventHandler<in T1, in T2, in T3, in T4, in T5>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5);
public delegate void MyEventHandler<in T1, in T2, in T3, in T4, in T5, in T6>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6);
/// <summary>
/// Seven values is the most an event can carry; CEventManager has a matching overload for each
/// arity.
/// </summary>
public delegate void MyEventHandler<in T1, in T2, in T3, in T4, in T5, in T6, in T7>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7);
