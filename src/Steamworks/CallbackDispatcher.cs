/*
 * Forwards any exception passed to ExceptionHandler to Unity's console through Debug.LogException.
 */
using UnityEngine;

namespace Steamworks
{
    public static class CallbackDispatcher
    {
        public static void ExceptionHandler(System.Exception e)
        {
            Debug.LogException(e);
        }
    }
}
