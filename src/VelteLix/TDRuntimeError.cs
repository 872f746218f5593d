/*
 * Exception type constructed from a single string argument.
 */
using UnityEngine;
using System;

namespace VelteLix{
	public class TDRuntimeError:Exception{
		public TDRuntimeError(string exp){
		}
	}
}
