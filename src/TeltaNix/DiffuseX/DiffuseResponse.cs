/*
 * A single callback that receives a ResponseCode from the DiffuseX prompts.
 */
using UnityEngine;

namespace TeltaNix.DiffuseX
{
    public interface DiffuseResponse
    {
        void OnDiffuseResponse(ResponseCode code);
    }
}
