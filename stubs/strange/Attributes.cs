// Stand-in for StrangeIoC's injection attributes: a small working replacement, written from its
// callers in src/.
using System;

/// <summary>
/// Marks a public property that the injection binder fills.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class Inject : Attribute
{
}

/// <summary>
/// Marks a method that the injection binder calls once the object's properties are filled.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class PostConstruct : Attribute
{
}
