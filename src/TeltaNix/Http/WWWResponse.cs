/*
 * A callback that receives a finished WWWRequest together with the Unity WWW object that carried
 * it.
 */
using UnityEngine;

namespace TeltaNix.Http
{
    public interface WWWResponse
    {
        void OnWWWResponse(WWWRequest request, WWW www);
    }
}
