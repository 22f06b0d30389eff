/*
 * Semivariogram models are evaluated for a 2D separation vector. IVarModel turns a distance and a
 * direction in degrees into dx and dy. CVarModelBase rotates that vector by m_angle, scales the
 * rotated y by the anisotropy ratio m_k, and passes the resulting distance to each subclass's
 * CalcValue3 curve. CNestedModel sums several models over the same vector. It also flattens them
 * to and from a double array of five values per model: type ID, m_c1, m_a, m_k and m_angle.
 */
using System.Collections.Generic;
namespace vargramGUI {
	using System;

	public abstract class IVarModel {
		///dx.dyは座標差分
		public abstract double CalcValue2(double dx,double dy);
		///hは距離、angleは向きを角度で表現したもの
		public double CalcValue(double h,double angle){
			// Converts degrees to radians; angle=90 gives about pi/2, so dx is about 0 and dy is
			// h.
			angle=angle/180*3.1415926;
			return CalcValue2(h*Math.Cos(angle),h*Math.Sin(angle));
		}
	}
	public abstract class CVarModelBase:IVarModel{
		///スケール
		public double m_c1;
		///レンジ（影響距離）
		public double m_a;
		///異方比
		public double m_k;
		///方角。x軸方向が0度で反時計回りに回転したもの
		public double m_angle;
		public CVarModelBase(){
			m_c1=1;m_a=1;m_k=1;m_angle=0;
		}

		public CVarModelBase(double c1,double a,double k,double angle){
			m_c1=c1;m_a=a;m_k=k;m_angle=angle;
		}
		///h = 0の時にはかならずvalueは0
		///この値はいわゆるセミバリオグラム値であるので、距離ベクトルは原点-２点間、値のベクトルはx1-x2である
		public override double CalcValue2(double dx,double dy){
			//回転
			double a=m_angle/180*3.1415926;
			// Rotates the vector so the model direction lies on newX; with m_angle=90, (0,1) maps
			// to (1,0).
			double newX=Math.Cos(a)*dx+Math.Sin(a)*dy;
			double newY=-Math.Sin(a)*dx+Math.Cos(a)*dy;
			//異方比を掛ける
			newY *= m_k;
			//距離
			double newDist= Math.Sqrt(newX*newX + newY*newY);
			// Distance across the model direction is stretched by m_k; m_k=2 with newX=0 and
			// newY=1 gives newDist=2.
			return this.CalcValue3(newDist);
		}
		public abstract double CalcValue3(double h);
	}
	///球形のバリオグラムモデル
	public class CSphereModel:CVarModelBase{
		public CSphereModel(){
		}

		public CSphereModel (double c1,double a,double k,double angle):base(c1,a,k,angle){}

		public override double CalcValue3(double h){
			double value = 0;
			// Below the range the cubic holds; at h=m_a/2 it gives 0.6875*m_c1, and at h=m_a it
			// reaches exactly m_c1, so it meets the flat part without a jump.
			if(h < m_a){
				value = m_c1 * (1.5 * h / m_a - 0.5 * (h / m_a) * (h / m_a) * (h / m_a));
			}else{
				value = m_c1;
			}
			return value;
		}
					


		public override string ToString(){
			return "球形 Scale="+m_c1+" Length="+m_a+" Ansio="+m_k+",  "+m_angle;
		}
	}
	///指数モデル
	public class CExponentialModel:CVarModelBase{
		public CExponentialModel(){}

		public CExponentialModel (double c1,double a,double k,double angle):base(c1,a,k,angle){}

		public override double CalcValue3 (double h){
			// Rises toward m_c1 without reaching it; at h=m_a the value is about 0.632*m_c1.
			double value = m_c1 * (1 - Math.Exp(-h / m_a));
			return value;
		}

		public override string ToString(){
			return "指数 Scale="+m_c1+" Length="+m_a+" Ansio="+m_k+",  "+m_angle;
		}
	}
	///高斯モデル
	public class CGaussianModel:CVarModelBase{
		public CGaussianModel(){}

		public CGaussianModel (double c1,double a,double k,double angle):base(c1,a,k,angle){}

		public override double CalcValue3 (double h){
			// Also about 0.632*m_c1 at h=m_a, but it grows with h squared near zero.
			double value = m_c1 * (1 - Math.Exp(-h * h / m_a / m_a));
			return value;
		}

		public override string ToString(){
			return "高斯 Scale="+m_c1+" Length="+m_a+" Ansio="+m_k+",  "+m_angle;
		}
	}
	///幂数模型
	public class CPowerModel:CVarModelBase{
		public CPowerModel(){}

		public CPowerModel (double c1,double a,double k,double angle):base(c1,a,k,angle){}

		public override double CalcValue3 (double h){
			// Here m_a is the exponent, not a range; m_a=1 gives a straight line.
			double value = m_c1 * Math.Pow(h, m_a);
			return value;
		}

		public override string ToString(){
			return "幂数 Slope="+m_c1+" Power="+m_a+" Ansio="+m_k+",  "+m_angle;

		}

	}
	///線形モデル
	public class CLinearModel:CVarModelBase{
		public CLinearModel(){
			m_a = 1;
		}

		/// <summary>
		/// The range is fixed at 1, and CalcValue3 does not read it.
		/// </summary>
		public CLinearModel(double c1,double k,double angle): base(c1,1,k,angle){}

		public override double CalcValue3 (double h){
			double value = m_c1 * h;
			return value;
		}

		public override string ToString(){
			return "线性 Slope="+m_c1 +" Ansio="+m_k+",  "+m_angle;
		}
	}

	///ネゲットモデル
	public class CNuggetModel:CSphereModel{
		public CNuggetModel(){
			// The tiny range makes the inherited spherical curve reach m_c1 for almost any h>0,
			// while h=0 still gives 0.
			m_a = 0.00000000001;
		}

		/// <summary>
		/// The base default constructor runs first, then these fields are overwritten.
		/// </summary>
		public CNuggetModel(double nugget,double k,double angle){
			m_c1 = nugget;
			m_a = 0.00000000001;
			m_k = k;
			m_angle = angle;
		}

		public override string ToString(){
			return "块金效应 Scale="+m_c1+" Length="+m_a+" Ansio="+m_k+",  "+m_angle;
		}
	}

	//ネストモデル。複数モデルの和
	public class CNestedModel:IVarModel {
		public CNestedModel Clone(){
			CNestedModel model = new CNestedModel();
			model.m_models = new List<IVarModel>();
			// The clone's list is separate, so adding or removing models leaves this list
			// unchanged, but the model objects are shared.
			model.m_models.AddRange(this.m_models.GetRange(0,this.m_models.Count));
			return model;
		}
		public List<IVarModel> m_models=new List<IVarModel>();
		/// <summary>
		/// An empty list gives 0.
		/// </summary>
		public override double CalcValue2 (double dx,double dy){
			double result = 0;
			for(int i=0;i<m_models.Count;++i){
				result += m_models[i].CalcValue2(dx,dy);
			}
			return result;
		}
		//ネストモデル内容出力
		public bool ExportData(double[] data,ref int len){
			// On entry len is the room in data, and on success it becomes the count used; three
			// models need len>=15 and set len to 15.
			if(m_models.Count == 0){
				return false;
			}
			if(len < 5 * m_models.Count){
				return false;
			}
			len = 5 * m_models.Count;

			for(int i = 0; i < m_models.Count; i ++){
				CVarModelBase model = m_models[i] as CVarModelBase;
				data[i*5] = this.model2ID(model);
				data[i*5 + 1] = model.m_c1;
				data[i*5 + 2] = model.m_a;
				data[i*5 + 3] = model.m_k;
				data[i*5 + 4] = model.m_angle;
			}
			return true;
		}
		
		//ネストモデル内容入力
		public void ImportData(double[] data){
			// Values past the last full group of five are ignored (12 values give 2 models), and
			// the models are appended to any already held.
			int modelCount = data.Length / 5;
			for(int i = 0; i< modelCount; i ++){
				CVarModelBase model = this.id2Model(data[i*5]) as CVarModelBase;
				model.m_c1 = data[i*5 + 1];
				model.m_a = data[i*5 + 2];
				model.m_k = data[i*5 + 3];
				model.m_angle = data[i*5 + 4];
				m_models.Add(model);
			}
		}

		//モデル-IDテーブル
		private double model2ID(IVarModel model){
			// Exact type checks keep CNuggetModel from matching CSphereModel, though it inherits
			// from it.
			if(model.GetType() == typeof(CSphereModel)){
				return 0;
			}
			if(model.GetType() == typeof(CExponentialModel)){
				return 1;
			}
			if(model.GetType() == typeof(CGaussianModel)){
				return 2;
			}
			if(model.GetType() == typeof(CPowerModel)){
				return 3;
			}
			if(model.GetType() == typeof(CLinearModel)){
				return 4;
			}
			if(model.GetType() == typeof(CNuggetModel)){
				return 5;
			}
			return -1;
		}
		
		//ID-モデルテーブル
		private IVarModel id2Model(double id){
			if(id == 0){
				return new CSphereModel();
			}
			if(id == 1){
				return new CExponentialModel();
			}
			if(id == 2){
				return new CGaussianModel();
			}
			if(id == 3){
				return new CPowerModel();
			}
			if(id == 4){
				return new CLinearModel();
			}
			if(id == 5){
				return new CNuggetModel();
			}
			return null;
		}
	}

}
