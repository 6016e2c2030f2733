using Xunit;

// The plug-in keeps static state (Application.Current, CompositionTarget.Rendering, Game.Instance).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
