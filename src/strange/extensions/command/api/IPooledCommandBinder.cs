using strange.extensions.command.api;
using strange.extensions.pool.impl;

namespace strange.extensions.command.api
{
    /// <summary>
    /// Commands that are initialized with Retain Policy can be pooled.
    /// To do so, they can be placed into a PooledCommandBinder specialized
    /// for just this purpose.
    /// </summary>
    public interface IPooledCommandBinder
    {
        Pool<T> GetPool<T>();
        bool usePooling { get; set; }
    }
}
