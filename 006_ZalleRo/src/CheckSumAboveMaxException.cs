	/*
	 * Declares an exception that carries no custom message or data.
	 */
	using System;

	namespace ZalleRo
	{
		class CheckSumAboveMaxException : Exception
		{
			public CheckSumAboveMaxException()
			{
			}
		}
	}
