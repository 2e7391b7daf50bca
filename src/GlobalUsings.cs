// The game reaches these namespaces through a using of their parent, which C# does not allow; one alias each.
global using Anchor = ZennoVik.Component.Anchor;
global using Tween = ZennoVik.Tween;
