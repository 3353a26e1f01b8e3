/*
 * Shared enumerations for job states, UI panels, info popups, effects, job kinds, character faces,
 * sounds, number colors, worker animations, worker messages, goods and score types. The numbers in
 * the trailing comments give each member's integer value, which follows declaration order from 0.
 */
using UnityEngine;

/// <summary>
/// Stages of an order, from none through waiting, acceptance and the worker going out, to
/// completion.
/// </summary>
public enum JobStatus
{
	None,			//0	Нету
	Waiting,		//1		Неизвилось
	WaitingOrderMultiClick,	//2 Неизвилось в любой очереди заказов
	Worker,			//3		Работяга принял заказ
	WorkerMove,		//4		Иду исполнять заказ
	JobEnd			//5		Заказ выполнен
}

/// <summary>
/// SelectGameMode and SelectLanguage carry no number comments; by order they are 11 and 12.
/// </summary>
public enum UIPanels
{
	None,			//0
	Menu,			//1
	Options,		//2
	ExitToMenu,		//3
	QuestionExit,	//4
	RestartLevel,	//5
	TimeOver,		//6
	Congratulations,//7
	Profile,		//8
	ProfileRemove,	//9
	Scores,			//10
	SelectGameMode,
	SelectLanguage
}

/// <summary>
/// Values 0 to 16; appending keeps existing values, while inserting shifts every later one.
/// </summary>
public enum InfoType
{
	None,			//0
	PriceJob,		//1
	NoGoods,		//2
	NoWorkers,		//3
	NoPath,			//4
	NoTrain,		//5
	Simaphore,		//6
	Office,			//7
	Factory,		//8
	Watertower,		//9
	Logging,		//10
	PastOffice,		//11
	SimaphoreTrainStoping,	//12
	FactoryMaxLevel,//13
	StoneMarket,	//14
	GoobsBase,		//15
	GoobsBaseRepaer	//16
}

public enum FxType
{
	Framework,
	Dust,
}

/// <summary>
/// Values 0 to 31 in declaration order, so an inserted member changes every value after it.
/// </summary>
public enum Jobs
{
	None,					//0
	Trees,					//1
	Simaphore,				//2
	Office,					//3
	Railroad,				//4
	Mail,					//5
	RailroadWeed,			//6
	RailroadBridge,			//7
	JobRiverWall,			//8
	Stone,					//9
	Sawmill,				//10
	Quarry,					//11
	Well,					//12
	WaterPump,				//13
	Sheriff,				//14
	Watertower,				//15
	Bizon,					//16
	RailroadSand,			//17
	Bridge2,				//18
	Station,				//19
	Logging,				//20
	PostOffice,				//21
	RiverWallBlock,			//22
	JobBlockMove,			//23	блок-конструкция
	Cargo,					//24
	Trolley,				//25
	StoneMarket,			//26
	Sand,					//27
	RailroadFireGo,			//28
	Bankir,					//29
	Goods,					//30
	GoodsBase,				//31
}

public enum UICharactersPosition
{
	None,					//0
	Right,					//1
	Left					//2
}

public	enum Faces
{
	None,
	Director,
	Girl,
	GirlAngry,
	GirlWonder,
	Banker,
	BankerAngry,
	BankerWonder,
	BankerSarcasm,
	Worker,
	DirectorWonder,
	WorkerWonder
}

public enum SoundBase
{
	Cash,
}

public enum MGUINumberColor
{
	Default,
	Red,
	Gray
}

/// <summary>
/// None is 0 and each animation member follows in order.
/// </summary>
public enum WorkerAnimation
{
	None,
	run,
	run_timber,
	swingaxe,
	hammer,
	pick,
	mail,
	stone,
	water,
	shovel,
	boards,
	sands,
	tachka,
	tachka_goods_big_box,
	tachka_goods_scrap,
	tachka_goods_stone,
	tachka_goods_tomato,
	tachka_goods_doski,
	tachka_goods_bricks,
	correspondence_box
}

public enum WorkerMessages
{
	None,
	NoGoods,
	NoWorker,
	NoPath,
	RepaerGoodsBase
}

/// <summary>
/// Values 0 to 5; Cash is counted as a good alongside the materials.
/// </summary>
public enum Goods
{
	None, 			//0
	Cash, 			//1
	Wood,			//2
	Stone,			//3
	Water,			//4
	Sans			//5
}

/// <summary>
/// Values 0 to 9, with Global last.
/// </summary>
public enum ScoresType
{
	None,					//0
	Level,					//1
	FreeGoods,				//2
	FastGame,				//3
	FreeTime,				//4
	NewCalcLevel,			//5
	NewCalcGlobal,			//6
	NewCalcLevelNoTime,		//7
	NewCalcGlobalNoTime,	//8
	Global,					//9
}
