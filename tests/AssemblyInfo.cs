// Engine state (scene, time, input, registered prefabs) is static: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
