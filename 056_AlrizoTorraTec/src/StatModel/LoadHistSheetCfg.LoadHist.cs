using System;
using System.Linq;
using System.Text;

using Alrizo.Simulation.Engine;
using Alrizo.Data.Entity;
using Alrizo.TorraTec.Simulation;
using Alrizo.TorraTec.DataModel;

namespace Alrizo.TorraTec.StatModel
{
	public partial class LoadHistSheetCfg<T>
	{
		//한 Equipment의 Loading 정보를 표현하기 위한 클래스
		public class LoadHist : ChangeStatBuf<AoEquipment, ChangeInfo>
		{
			// Loading 정보를 기록하기 위한 StatSheetCfg
			LoadHistSheetCfg<T> handler;

			// Loading 정보를 기록하기 위한 StatSheetCfg
			protected LoadHistSheetCfg<T> Handler => handler;

			// LoadHistSheet 내에서 하나의 설비를 표현한 레코드로써 분석되지만 하나 이상의 자원으로 구성될 수 있다
			// 대표적으로 ChamberHist는 챔버별 LoadHist를 포함한다.
			internal virtual LoadHist[] Units => null;

			// 생성자
			public LoadHist(LoadHistSheetCfg<T> handler, AoEquipment ao) : base(ao)
			{
				this.handler = handler;
			}

			// ChangeInfo를 추적하기 위한 클래스를 만든다.
			protected override ChangeInfo NewChangeInfo()
			{
				return new ChangeInfo();
			}

			// 추가로 설정할 상태가 없다.
			protected override void InitState(ChangeInfo info)
			{
			}

			// Busy 레코드에는 추가로 기록할 내용이 없다.
			protected override void WriteBusy(ISimEntity entity, bool merge)
			{
			}

			// Setup 레코드에는 추가로 기록할 내용이 없다.
			protected override void WriteSetup(ISimEntity entity)
			{
			}

			// 계획 정보를 기록한다.
			protected override void WriteBufferMore(StringBuilder buf, ChangeInfo info, string sep)
			{
				// With no plans, the empty packing field is written so the record still carries
				// its plan fields.
				if (info.Plans.Length == 0) {
					buf.Append(handler.NullPackingField);
				} else {
					var first = true;

					// Null값은 제외하고 작성함
					foreach (var plan in info.Plans) {
						// Null plans are skipped. Each non-null plan after the first gets its own
						// repeated header, so n plans give n entries, and all-null plans write
						// nothing.
						if (plan != null) {
							if (first) {
								first = false;
							} else {
								WriteBufferHeader(buf, info, sep); //Category 추가시 동시에 같이 들어갈 수 있도록 Header 붙여넣기
							}

							handler.WritePlanInfo(buf, Key, info.StateTime, info.State, plan);
						}
					}
				}
			}
		}

		// 병렬 챔버 설비의 LoadHist를 담당하는 클래스
		// 자원은 그 자체로 하나의 설비를 의미하지만 레코드는 챔버마다 추가로 발생할 수 있다.
		public class ChamberHist : LoadHist
		{
			// 챔버별 LoadHist 리스트
			public LoadHist[] Chambers;

			internal override LoadHist[] Units => Chambers;

			// 기본 정보만으로 ChamberHist를 구성한다.
			// 가변적인 챔버 정보는 이 안에서 다시 구성한다.
			public ChamberHist(LoadHistSheetCfg<T> handler, AoEquipment ao) : base(handler, ao)
			{
				var pool = ao.Target;

				// The first process must be an AoChamberProc2. The number of chambers is fixed
				// here, when the tracker is built.
				var chambers = (ao.Processes[0] as AoChamberProc2).Chambers;
				var count = chambers.Count();
				Chambers = new LoadHist[count];

				for (int i = 0; i < count; i++) {
					// Each chamber tracker is keyed by the same equipment, not by a chamber.
					Chambers[i] = new LoadHist(handler, ao);
				}
			}

			// 하위 아이템들도 함께 Commit한다.
			public override void Commit()
			{
				// The equipment is committed before its chambers, and all of them before fOnWrap
				// writes any rows.
				base.Commit();

				foreach (var stat in Chambers) {
					stat.Commit();
				}
			}

			// 하위 아이템들도 함께 정리한다.
			public override void Slide()
			{
				base.Slide();

				foreach (var stat in Chambers) {
					stat.Slide();
				}
			}

			// 하위 정보들도 함께 Insert한다.
			public override void Insert(AoEquipment eqp, LoadingStates state, ISimEntity entity)
			{
				// The equipment-level entry is recorded before the chamber entries.
				base.Insert(eqp, state, entity);

				InsertChambers(eqp, Chambers, state, entity);
			}
		} // end of class ChamberHist
	}
}
