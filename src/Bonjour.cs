/*
 * Declares an empty class whose parameterless constructor does nothing.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Xml.Serialization;
using E7;
using GameCmd;
using Phantom;



public	class Bonjour
	{
	public Bonjour()
	{}
		
	}
