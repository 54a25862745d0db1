/*
 * Stores a Vector3 as three private floats. A Vector3 converts to it implicitly, and converting
 * back needs an explicit cast that rebuilds a Vector3 from those floats.
 */
using UnityEngine;
using System;
using Newtonsoft.Json;

namespace CharController
{
    [Serializable]
    public class Vector3Data
    {
        private float x;
        private float y;
        private float z;
        public Vector3Data() { }
        public Vector3Data(Vector3 value) {
            x = value.x;
            y = value.y;
            z = value.z;
        }

        public static implicit operator Vector3Data(Vector3 value) {
            return new Vector3Data(value);
        }

        public static explicit operator Vector3(Vector3Data value) {
            return new Vector3(value.x, value.y, value.z);
        }
    }
}
