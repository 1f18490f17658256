/*
 * Declares Spawn contracts with zero to five arguments, one generic interface per count, so a pool
 * can require exactly the arguments its spawned items need.
 */
namespace DORROLIX.Reactive.Pooling
{
	/// <summary>
	/// TPool is the type that Spawn returns.
	/// </summary>
	public interface IPool<TPool>
	{
		TPool Spawn();
	}

	public interface IPool<TPool, TArg>
	{
		TPool Spawn(TArg a_arg0);
	}

	public interface IPool<TPool, TArg0, TArg1>
	{
		TPool Spawn(TArg0 a_arg0, TArg1 a_arg1);
	}

	public interface IPool<TPool, TArg0, TArg1, Targ2>
	{
		TPool Spawn(TArg0 a_arg0, TArg1 a_arg1, Targ2 a_arg2);
	}

	public interface IPool<TPool, TArg0, TArg1, Targ2, Targ3>
	{
		TPool Spawn(TArg0 a_arg0, TArg1 a_arg1, Targ2 a_arg2, Targ3 a_arg3);
	}

	public interface IPool<TPool, TArg0, TArg1, Targ2, Targ3, Targ4>
	{
		TPool Spawn(TArg0 a_arg0, TArg1 a_arg1, Targ2 a_arg2, Targ3 a_arg3, Targ4 a_arg4);
	}
}
