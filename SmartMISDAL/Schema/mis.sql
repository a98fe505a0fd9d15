-- MIS database: the tables the recommender's consolidated regularization tab
-- (RecommendConsolidatedRegView) reads and writes, in plain SQL.

-- Who reports to whom (HOD), by kind of work (WRKTYPE, e.g. 'OVT').
CREATE TABLE REPORTING_LIST (EMPCODE varchar(20) NOT NULL, HOD varchar(20) NOT NULL, WRKTYPE varchar(10) NOT NULL);

-- The recommender's consolidated list: one row per employee and type, then a column per day
-- named as the list binds it.
CREATE TABLE RECO_REGULARIZATION_DETAIL (EMPCODE varchar(20) NOT NULL, NAME varchar(100), TYPE varchar(10),
    __invalid_name__01 varchar(10), __invalid_name__02 varchar(10), __invalid_name__03 varchar(10), __invalid_name__04 varchar(10), __invalid_name__05 varchar(10), __invalid_name__06 varchar(10),
    __invalid_name__07 varchar(10), __invalid_name__08 varchar(10), __invalid_name__09 varchar(10), __invalid_name__10 varchar(10), __invalid_name__11 varchar(10), __invalid_name__12 varchar(10),
    __invalid_name__13 varchar(10), __invalid_name__14 varchar(10), __invalid_name__15 varchar(10), __invalid_name__16 varchar(10), __invalid_name__17 varchar(10), __invalid_name__18 varchar(10),
    __invalid_name__19 varchar(10), __invalid_name__20 varchar(10), __invalid_name__21 varchar(10), __invalid_name__22 varchar(10), __invalid_name__23 varchar(10), __invalid_name__24 varchar(10),
    __invalid_name__25 varchar(10), __invalid_name__26 varchar(10), __invalid_name__27 varchar(10), __invalid_name__28 varchar(10), __invalid_name__29 varchar(10), __invalid_name__30 varchar(10),
    __invalid_name__31 varchar(10));

-- A month's time card, one table a month named TIMEmmyyyy (here December 2021): per day overtime
-- (OT), shift (SS) and status (STAT).
CREATE TABLE TIME122021 (EMPCODE varchar(20) NOT NULL PRIMARY KEY,
    DAY01OT varchar(10), DAY02OT varchar(10), DAY03OT varchar(10), DAY04OT varchar(10), DAY05OT varchar(10), DAY06OT varchar(10), DAY07OT varchar(10), DAY08OT varchar(10),
    DAY09OT varchar(10), DAY10OT varchar(10), DAY11OT varchar(10), DAY12OT varchar(10), DAY13OT varchar(10), DAY14OT varchar(10), DAY15OT varchar(10), DAY16OT varchar(10),
    DAY17OT varchar(10), DAY18OT varchar(10), DAY19OT varchar(10), DAY20OT varchar(10), DAY21OT varchar(10), DAY22OT varchar(10), DAY23OT varchar(10), DAY24OT varchar(10),
    DAY25OT varchar(10), DAY26OT varchar(10), DAY27OT varchar(10), DAY28OT varchar(10), DAY29OT varchar(10), DAY30OT varchar(10), DAY31OT varchar(10),
    DAY01SS varchar(10), DAY02SS varchar(10), DAY03SS varchar(10), DAY04SS varchar(10), DAY05SS varchar(10), DAY06SS varchar(10), DAY07SS varchar(10), DAY08SS varchar(10),
    DAY09SS varchar(10), DAY10SS varchar(10), DAY11SS varchar(10), DAY12SS varchar(10), DAY13SS varchar(10), DAY14SS varchar(10), DAY15SS varchar(10), DAY16SS varchar(10),
    DAY17SS varchar(10), DAY18SS varchar(10), DAY19SS varchar(10), DAY20SS varchar(10), DAY21SS varchar(10), DAY22SS varchar(10), DAY23SS varchar(10), DAY24SS varchar(10),
    DAY25SS varchar(10), DAY26SS varchar(10), DAY27SS varchar(10), DAY28SS varchar(10), DAY29SS varchar(10), DAY30SS varchar(10), DAY31SS varchar(10),
    DAY01STAT varchar(10), DAY02STAT varchar(10), DAY03STAT varchar(10), DAY04STAT varchar(10), DAY05STAT varchar(10), DAY06STAT varchar(10), DAY07STAT varchar(10), DAY08STAT varchar(10),
    DAY09STAT varchar(10), DAY10STAT varchar(10), DAY11STAT varchar(10), DAY12STAT varchar(10), DAY13STAT varchar(10), DAY14STAT varchar(10), DAY15STAT varchar(10), DAY16STAT varchar(10),
    DAY17STAT varchar(10), DAY18STAT varchar(10), DAY19STAT varchar(10), DAY20STAT varchar(10), DAY21STAT varchar(10), DAY22STAT varchar(10), DAY23STAT varchar(10), DAY24STAT varchar(10),
    DAY25STAT varchar(10), DAY26STAT varchar(10), DAY27STAT varchar(10), DAY28STAT varchar(10), DAY29STAT varchar(10), DAY30STAT varchar(10), DAY31STAT varchar(10));

-- One row per change made to a month's table.
CREATE TABLE RECO_REGULARIZATION_activity (Activity varchar(200), ToTable varchar(50), ToCol varchar(50),
    ToColData_Old varchar(100), ToColData_New varchar(100), ColKeyValue varchar(200), Notes varchar(500),
    CurrentValue varchar(100), ModifiedBy varchar(20), ModifiedDate datetime, pageCode varchar(10));
