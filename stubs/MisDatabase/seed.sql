-- Seed rows for the MIS database stand-in (applied after SmartMISDAL/Schema/mis.sql to a new
-- database file). 1002 is the recommender: 1001 and 1004 report to it for overtime ('OVT'),
-- 1005 reports to it for other work, 1006 reports to 1003.
INSERT INTO REPORTING_LIST (EMPCODE, HOD, WRKTYPE) VALUES ('1001', '1002', 'OVT'), ('1004', '1002', 'OVT'), ('1005', '1002', 'GEN'), ('1006', '1003', 'OVT');

INSERT INTO TIME122021 (EMPCODE, DAY01OT, DAY02OT, DAY20OT, DAY01SS, DAY02SS, DAY20SS, DAY01STAT, DAY02STAT, DAY20STAT) VALUES
    ('1001', '1.5', '0', '2', 'G', 'G', 'G', 'P', 'P', 'P'),
    ('1004', '0', '3', '1', 'A', 'A', 'B', 'P', 'WO', 'P'),
    ('1005', '4', '0', '0', 'G', 'G', 'G', 'P', 'P', 'A'),
    ('1006', '2', '2', '2', 'B', 'B', 'B', 'P', 'P', 'P');

INSERT INTO RECO_REGULARIZATION_DETAIL (EMPCODE, NAME, TYPE, __invalid_name__01, __invalid_name__02, __invalid_name__20) VALUES
    ('1001', 'Asha Patil', 'OT', '1.5', '0', '2'),
    ('1004', 'Vikram Shinde', 'OT', '0', '3', '1');
