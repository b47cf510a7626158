namespace Core.solmeren.datastructures
{
	/// <summary>
	/// Summary description for Pair.
	/// </summary>
	public class Pair<T,S> 
	{
		private T _p1;
		private S _p2;

		public bool Complete
		{
			get
			{
				return _p1 != null && _p2 != null;
			}
		}
		public T FirstPart
		{
			get
			{
				return _p1;
			}
			set
			{
				_p1 = value;
			}
		}
		public S SecondPart
		{
			get
			{
				return _p2;
			}
			set
			{
				_p2 = value;
			}

		}


		public Pair()
		{
			_p1 = default(T);
			_p2 = default(S);
		}

		public Pair(T part_1, S part_2) 
		{
			_p1 = part_1;
			_p2 = part_2;

		}
	}
}
