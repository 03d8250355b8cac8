/*
 * Marked Serializable so .NET and Unity serializers can store its single integer field.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
class DatosAGuardar {
	public int puntuacionMaxima;
}
