public class CDataLoadBase
	{
		public CDataLoadBase ()
		{

		}
        //남의 정보를 초기화 시키지 않는다.
        public virtual void Init(CDataExcel dic)
        {

        }
	}
