/*
 * Empty marker attribute, usable only on classes and carrying no data.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
public class HideProjectileExitAttribute : Attribute
{
}
