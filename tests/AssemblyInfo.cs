using Xunit;

// The stand-in engine is static state (tweens, frames, Time, Application.dataPath).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
